/*
 * A release inside the button shows the rewards info through the RewardsInfoController singleton,
 * not through the mRewardsInfoController field.
 */
using UnityEngine;

public class RewardButtonMainMenu : GButton
{

    public RewardsInfoController mRewardsInfoController; 

    public override void OnEventReleased(bool pointerInsideButtonArea)
    {
        base.OnEventReleased(pointerInsideButtonArea);
        if (pointerInsideButtonArea)
        {
            ShowReward();
        }
    }

    public void ShowReward()
    {
        Singleton<RewardsInfoController>.Instance.ShowRewardsInfo();
    }

}
