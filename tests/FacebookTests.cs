/*
 * Checks the game's Facebook parts through the host: the start message's login and its one-time
 * reward, invite rewards counted per new friend, and the share reward. It also covers the rewards
 * panel's rows before and after a login, and play without one. CloseAlert links the cases: it
 * checks an alert's title, closes it and returns the credits the closing added.
 */
using Xunit;

namespace Tests
{
    public class FacebookTests : HostTest
    {
        int CloseAlert(string title)
        {
            Assert.Contains("text ModalAlertTitle: " + title, Host.Show());
            int credits = GameDataManager.GetTotalCredit();
            Host.Tap("ModalAlertCloseButton");
            Host.Wait(1f);
            // The difference is taken across the close, so the value is whatever the dismissal
            // paid, or 0 if it paid nothing.
            return GameDataManager.GetTotalCredit() - credits;
        }

        [Fact]
        public void TheStartMessageLogsInGreetsThePlayerAndRewardsTheFirstLoginOnly()
        {
            // Starting without a session shows the login offer. After the login, the greeting uses
            // "Tester", the player name the fixture hands the host.
            Start(facebookSession: false);
            Host.Wait(2f);
            Assert.NotNull(Active("LoginWithFacebookStartMsg"));
            Host.Tap("StartMsgLoginButton");
            Host.Wait(1f);
            Assert.Contains("text WellcomeMessageButtonText: Hi, Tester", Host.Show());
            Assert.Equal(RewardsValue.FirstFacebookLoginReward, CloseAlert("Facebook Login"));
            Assert.True(GameDataManager.persData.FirstFacebookLogin);

            // The second launch keeps the first one's prefs file and its FirstFacebookLogin flag.
            // Logging in again therefore brings no reward alert, only the greeting button.
            Host.Quit();
            Start(facebookSession: false);
            Host.Wait(2f);
            Host.Tap("StartMsgLoginButton");
            Host.Wait(1f);
            Assert.Null(Active("ModalAlertPanel"));
            Assert.NotNull(Active("WellcomeMessageButton"));
        }

        [Fact]
        public void EachInviteIsRewardedForTheFriendsNotInvitedBefore()
        {
            Start();
            Host.Wait(2f);
            // Friends a and b are both new, so the invite pays two invite rewards.
            Host.Execute("friends a,b");
            Host.Tap("WellcomeMessageButton");
            Host.Wait(1f);
            Assert.Equal(2 * RewardsValue.InviteReward, CloseAlert("Invite Reward"));

            // Friend a was rewarded before and only c is new, so this invite pays one reward.
            Host.Execute("friends a,c");
            Host.Tap("WellcomeMessageButton");
            Host.Wait(1f);
            Assert.Equal(RewardsValue.InviteReward, CloseAlert("Invite Reward"));
        }

        [Fact]
        public void AShareIsRewardedAndTold()
        {
            Start();
            Host.Wait(2f);
            // The share's alert names its coins, and closing that alert pays them.
            Host.Tap("ShareButtonMainMenu");
            Host.Wait(1f);
            Assert.Contains(RewardsValue.ShareGameOnFacebook + " coins", Host.Show());
            Assert.Equal(RewardsValue.ShareGameOnFacebook, CloseAlert("Success on share!"));
        }

        [Fact]
        public void TheRewardsPanelsLoginRowLogsInAndThePanelThenListsTheInviteAndShareRows()
        {
            Start(facebookSession: false);
            Host.Wait(2f);
            Host.Tap("StartMsgCancelButton");
            Host.Wait(1f);
            Host.Tap("RewardButtonMainMenu");
            Host.Wait(1f);
            string panel = Host.Show();
            // Logged out, the panel lists only the login row. After a login from that row, the
            // login row is gone and the invite and share rows appear.
            Assert.Contains("text logInWithFacebook:", panel);
            Assert.DoesNotContain("text inviteFacebookText:", panel);
            Assert.DoesNotContain("text shareGameText:", panel);

            Host.Tap("RewardsInfoLoginButton");
            Host.Wait(1f);
            Assert.Equal(RewardsValue.FirstFacebookLoginReward, CloseAlert("Facebook Login"));
            panel = Host.Show();
            Assert.DoesNotContain("text logInWithFacebook:", panel);
            Assert.Contains("text inviteFacebookText:", panel);
            Assert.Contains("text shareGameText:", panel);
        }

        [Fact]
        public void WithoutALoginTheGamePlaysAndOffersTheLogin()
        {
            Start(facebookSession: false);
            Host.Wait(2f);
            Host.Tap("StartMsgCancelButton");
            Host.Wait(1f);
            Assert.Contains("text LoginWithFacebookButtonText: Login with Facebook", Host.Show());
            Host.Tap("Level1Button");
            Host.Wait(2f);
            // With no credits the spin is refused, and the out-of-credit panel offers the login
            // but, with no session, not the invite.
            GameDataManager.persData.TotalCredit = 0;
            Host.Tap("SpinButton");
            Host.Wait(1f);
            Assert.NotNull(Active("OutOfCreditLoginButton"));
            Assert.Null(Active("OutOfCreditInviteButton"));
            Host.Tap("OutOfCreditCancelButton");
        }
    }
}
