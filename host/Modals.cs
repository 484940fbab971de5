// The modal panels, built in code on a canvas of their own that stays on over the menu and the slot,
// and the rewards and rating parts of the main menu. The panels' UI buttons are wired to the methods
// the scene wires them to.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Host.Wiring;

namespace Host
{
    public static partial class Scenes
    {
        static Text UIText(GameObject parent, string name)
        {
            return Add<Text>(parent, name);
        }

        static void UIButton(GameObject parent, string name, UnityAction onClick)
        {
            Add<Button>(parent, name).onClick.AddListener(onClick);
        }

        /// <summary>A panel's row, set on the panel's field of that name, with its text inside it and its button.</summary>
        static void Row(Component panel, string row, string text, string button, UnityAction onClick)
        {
            GameObject rowObject = Child(panel.gameObject, row);
            Set(panel, row, rowObject);
            Set(panel, text, UIText(rowObject, text));
            UIButton(rowObject, button, onClick);
        }

        static void AddMenuButtons(GameObject menu, params GButton[] buttons)
        {
            MainMenuButtonSet buttonSet = menu.GetComponent<MainMenuButtonSet>();
            buttonSet.buttonSet_MainMenu = new System.Collections.Generic.List<GButton>(buttonSet.buttonSet_MainMenu).Concat(buttons).ToArray();
        }

        static GameObject BuildModals(GameObject menu)
        {
            GameObject modals = new GameObject("ModalDialog", typeof(ModalaDialogController), typeof(MenuPopUpsController));
            ModalAlert alert = Add<ModalAlert>(modals, "ModalAlert");
            GameObject alertPanel = Child(alert.gameObject, "ModalAlertPanel");
            Set(alert, "modalAlertObject", alertPanel);
            Set(alert, "titleBox", UIText(alertPanel, "ModalAlertTitle"));
            Set(alert, "messageBox", UIText(alertPanel, "ModalAlertMessage"));
            Set(alert, "animator", Animated(alertPanel));
            UIButton(alertPanel, "ModalAlertCloseButton", alert.Close);
            alertPanel.SetActive(false);

            WelcomeRewardPannel welcome = Add<WelcomeRewardPannel>(modals, "WelcomeRewardPannel");
            Set(welcome, "animator", Animated(welcome.gameObject));
            welcome.dailyRewardsIcons = new DayIcon[RewardsValue.WelcomeRewardArray.Length];
            for (int i = 0; i < welcome.dailyRewardsIcons.Length; i++)
            {
                DayIcon day = Add<DayIcon>(welcome.gameObject, "Day" + (i + 1));
                Set(day, "rewardAmount", UIText(day.gameObject, "Day" + (i + 1) + "Amount"));
                Set(day, "animator", Animated(day.gameObject));
                welcome.dailyRewardsIcons[i] = day;
            }
            UIButton(welcome.gameObject, "WelcomeRewardCloseButton", welcome.CloseDaiyRewardPannel);
            welcome.gameObject.SetActive(false);

            RewardsInfoController rewards = Add<RewardsInfoController>(modals, "RewardsInfoController");
            rewards.gameObject.AddComponent<CanvasGroup>();
            Set(rewards, "animator", Animated(rewards.gameObject));
            UIButton(rewards.gameObject, "RewardsInfoCancelButton", rewards.Cancel);
            Row(rewards, "rateGameRow", "rateRowText", "RewardsInfoRateButton", rewards.RateGame);
            Row(rewards, "loginWithFacebookRow", "logInWithFacebook", "RewardsInfoLoginButton", rewards.LoginWithFacebook);
            Row(rewards, "inviteFacebookFriendsRow", "inviteFacebookText", "RewardsInfoInviteButton", rewards.InviteFacebookFriends);
            Row(rewards, "shareGameFacebookRow", "shareGameText", "RewardsInfoShareButton", rewards.ShareGame);
            // The panel has no row for buying coins: its button is on the panel itself.
            UIButton(rewards.gameObject, "RewardsInfoBuyCoinsButton", rewards.BuyCoins);
            Fill(modals);

            // The menu's timers of the daily and mystery rewards, its rewards, rate and other-games buttons.
            DailyRewardUpdate daily = Add<DailyRewardUpdate>(menu, "DailyRewardUpdate");
            Set(daily, "mDailyRewardPannel", welcome);
            daily.dailyRewardTimer = UIText(daily.gameObject, "DailyRewardTimer");
            daily.misteryRewardTimer = UIText(daily.gameObject, "MisteryRewardTimer");
            RateButtonMainMenu rate = Button<RateButtonMainMenu>(menu, "RateButtonMainMenu", 5f, 4f);
            Child(rate.gameObject, "Particles", typeof(ParticleSystem));
            Set(rate, "isMainManuButton", true);
            AddMenuButtons(menu, Button<RewardButtonMainMenu>(menu, "RewardButtonMainMenu", 3f, 4f), rate, Button<OtherGamesButton>(menu, "OtherGamesButton", 1f, 4f));
            return modals;
        }
    }
}
