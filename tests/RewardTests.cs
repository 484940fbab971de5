using System;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rewards go by the real clock, so each test saves the dates it needs and restarts the game
    /// on them, as a player coming back later would.
    /// </summary>
    public class RewardTests : HostTest
    {
        void RestartWith(Action<PersistentData> saved)
        {
            Start();
            Host.Wait(0.5f);
            saved(GameDataManager.persData);
            Host.Quit();
            Start();
        }

        static bool MenuButtonsOn()
        {
            return Active("Level1Button").GetComponent<BoxCollider2D>().enabled;
        }

        [Fact]
        public void ADayAfterTheLastDailyRewardTheNextDaysRewardIsShownAndCreditedOnClose()
        {
            RestartWith(data => data.DailyReward.lastDailyRewardDate = DateTime.Now.AddHours(-25));
            Host.Wait(2f);
            int credits = GameDataManager.GetTotalCredit();
            Assert.Contains("You received " + RewardsValue.WelcomeRewardArray[1] + " coins!", Host.Show());
            Assert.False(MenuButtonsOn());

            Host.Tap("WelcomeRewardCloseButton");
            Host.Wait(1f);
            Assert.Null(Active("WelcomeRewardPannel"));
            Assert.True(MenuButtonsOn());
            Assert.Equal(credits + RewardsValue.WelcomeRewardArray[1], GameDataManager.GetTotalCredit());

            Host.Quit();
            Start();
            Host.Wait(2f);
            Assert.Equal(1, GameDataManager.GetProgresiveDailyReward().rewardDay);
            Assert.Null(Active("WelcomeRewardPannel"));
            Assert.Equal(credits + RewardsValue.WelcomeRewardArray[1], GameDataManager.GetTotalCredit());
        }

        [Fact]
        public void ThreeHoursAfterTheLastMysteryRewardANewOneIsCreditedOnCloseAndTheTimerStartsAgain()
        {
            RestartWith(data => data.LastMisteryRewardDate = DateTime.Now.AddHours(-4));
            Host.Wait(2f);
            PersistentData data = GameDataManager.persData;
            int credits = data.TotalCredit, bombs = data.NrOfBomsbs;
            Assert.Contains("text ModalAlertTitle: Mystery Reward", Host.Show());

            Host.Tap("ModalAlertCloseButton");
            if (DailyRewardUpdate.Instance.MisteryRewardType < 3)
            {
                Assert.Equal(credits + RewardsValue.MisteryRewardCoins, data.TotalCredit);
            }
            else
            {
                Assert.Equal(bombs + RewardsValue.MisteryRewardBombs, data.NrOfBomsbs);
            }
            Host.Wait(2f);
            Assert.Matches("text MisteryRewardTimer: 2h 59m 5[0-9]s", Host.Show());
        }

        [Fact]
        public void RewardsDueTogetherShowOneAfterTheOtherAndTheButtonsComeBackAfterTheLast()
        {
            RestartWith(data =>
            {
                data.DailyReward.lastDailyRewardDate = DateTime.Now.AddHours(-25);
                data.LastMisteryRewardDate = DateTime.Now.AddHours(-4);
                data.NrOfBomsbs = 0;
            });
            Host.Wait(2f);
            int credits = GameDataManager.GetTotalCredit();
            Assert.NotNull(Active("WelcomeRewardPannel"));
            Assert.Null(Active("ModalAlertPanel"));

            Host.Tap("WelcomeRewardCloseButton");
            Host.Wait(1f);
            Assert.NotNull(Active("ModalAlertPanel"));
            Assert.False(MenuButtonsOn());
            Host.Tap("ModalAlertCloseButton");
            Host.Wait(1f);

            Assert.Null(Active("ModalAlertPanel"));
            Assert.True(MenuButtonsOn());
            int mystery = DailyRewardUpdate.Instance.MisteryRewardType < 3 ? RewardsValue.MisteryRewardCoins : 0;
            Assert.Equal(credits + RewardsValue.WelcomeRewardArray[1] + mystery, GameDataManager.GetTotalCredit());
            Assert.Equal(mystery == 0 ? RewardsValue.MisteryRewardBombs : 0, GameDataManager.persData.NrOfBomsbs);
        }

        [Fact]
        public void AnOlderSavedVersionGetsTheUpdateRewardOnce()
        {
            RestartWith(data => data.AppVersionStored = AppVersionCheck.Instance.GetCurrentAppVersion() - 1);
            Host.Wait(2f);
            int credits = GameDataManager.GetTotalCredit();
            Assert.Contains("text ModalAlertTitle: Update Reward", Host.Show());
            Host.Tap("ModalAlertCloseButton");
            Assert.Equal(credits + RewardsValue.UpdateReward, GameDataManager.GetTotalCredit());

            Host.Quit();
            Start();
            Host.Wait(2f);
            Assert.Null(Active("ModalAlertPanel"));
        }

        [Fact]
        public void TheOtherGamesButtonOpensTheOtherGamesPageAndTheRateOfferIsStillGivenAfterIt()
        {
            Start();
            Host.Wait(2f);
            Assert.Contains("[url] opened https://play.google.com/store/apps/details?id=", ConsoleOf(() => Host.Tap("OtherGamesButton")));

            Host.Tap("RewardButtonMainMenu");
            Host.Wait(1f);
            Assert.NotNull(Active("RewardsInfoController"));
            Assert.NotNull(Active("RewardsInfoRateButton"));
        }

        [Fact]
        public void TheRateOfferMarksTheGameRatedForGoodAndIsNotOfferedAgain()
        {
            OpenSlot();
            GameDataManager.persData.TotalCredit = 0;
            Host.Tap("SpinButton");
            Host.Wait(1f);
            Host.Tap("OutOfCreditRateButton");
            Host.Wait(1f);
            Assert.True(GameDataManager.Instance.IsGameRatedOnStore());
            Assert.Null(Active("OutOfCreditRateButton"));
            Assert.Contains("text ModalAlertTitle: Thank you!", Host.Show());
            Host.Tap("ModalAlertCloseButton");
            Assert.Equal(RewardsValue.RateGameReward, GameDataManager.GetTotalCredit());
            Host.Tap("OutOfCreditCancelButton");

            Host.Quit();
            OpenSlot();
            GameDataManager.persData.TotalCredit = 0;
            Host.Tap("SpinButton");
            Host.Wait(1f);
            Assert.NotNull(Active("OutOfCreditPopUp"));
            Assert.Null(Active("OutOfCreditRateButton"));
            Host.Tap("OutOfCreditCancelButton");
        }
    }
}
