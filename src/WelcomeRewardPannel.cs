/*
 * Shows the progressive daily reward: icons up to the current rewardDay appear collected, today's
 * icon animates, and the text names the amount from WelcomeRewardArray. ModalaDialogController
 * shows and hides the panel by calling its IModalPannel methods, and the coins are credited when
 * the controller closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class WelcomeRewardPannel : MonoBehaviour, IModalPannel
{

    [SerializeField]
    public Text dailyRewardTimer;
    [SerializeField]
    public DayIcon[] dailyRewardsIcons;



    [SerializeField]
    AudioSource rewardReceivedSound;
    [SerializeField]
    Text rewardPannleTitle;
    [SerializeField]
    Text rewardPannleMessage;
    [SerializeField]
    Animator animator;

    public void SetDailyRewardAmounts(int[] amounts)
    {
        // Stops at the shorter array, so extra icons or extra amounts are left untouched.
        for (int i = 0; i < dailyRewardsIcons.Length && i < amounts.Length; i++)
        {
            dailyRewardsIcons[i].SetupIconAmount(amounts[i]);
        }
    }

    void Awake()
    {
        SetDailyRewardAmounts(RewardsValue.WelcomeRewardArray);
    }

    public void ShowDailyRewardPanel()
    {
        ProgresiveDailyReward reward = GameDataManager.GetProgresiveDailyReward();

        for (int i = 0; i < dailyRewardsIcons.Length; i++)
        {
            // The test is inclusive: with rewardDay 2, icons 0, 1 and 2 show collected and 3 and 4
            // show the question mark.
            if (i <= reward.rewardDay)
            {
                dailyRewardsIcons[i].SetCollected(true);
            }
            else
            {
                dailyRewardsIcons[i].SetCollected(false);
            }
        }

        // rewardDay indexes both the icons and the array, so it must be at least 0 and below the
        // smaller of their lengths.
        dailyRewardsIcons[reward.rewardDay].Animate();


        rewardPannleTitle.text = "You received " + RewardsValue.WelcomeRewardArray[reward.rewardDay] + " coins!";
        rewardPannleMessage.text = "Today's daily bonus is " + RewardsValue.WelcomeRewardArray[reward.rewardDay] + " coins!\nCheck it again tomorow to earn next bonus!";

        // Registers with the controller, which may queue the panel behind another modal instead of
        // showing it now.
        Singleton<ModalaDialogController>.Instance.ShowModalMessage(ModalaDialogController.ModalType.WelcomeRewardPannel, this);
    }

    public void SetDailyRewardTime(string time)
    {
        dailyRewardTimer.text = time;
    }


    public void CloseDaiyRewardPannel()
    {
        Singleton<ModalaDialogController>.Instance.CloseModal(ModalaDialogController.ModalType.WelcomeRewardPannel,true);
    }

    void IModalPannel.ShowPannel()
    {
        this.gameObject.SetActive(true);
        animator.Play("ModalAlertPop");
        rewardReceivedSound.Play();

    }

    void IModalPannel.ClosePannel()
    {
        animator.Play("ModalAlertHide");
        // Credits the amount for rewardDay as stored at the moment of closing.
        GameDataManager.ChangeCreditAmount( RewardsValue.WelcomeRewardArray[GameDataManager.GetProgresiveDailyReward().rewardDay],true);
        rewardReceivedSound.Play();
    }

    void IModalPannel.DisablePannel()
    {
        this.gameObject.SetActive(false);
    }
}
