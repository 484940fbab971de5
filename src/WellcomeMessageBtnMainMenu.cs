/*
 * A release inside the button stops the helper hand, then starts FBScript's invite through its
 * singleton.
 */
using UnityEngine;

public class WellcomeMessageBtnMainMenu : GButton
{
    public HelperHand mhand; 

    public override void OnEventReleased(bool pointerInsideButtonArea)
    {
        base.OnEventReleased(pointerInsideButtonArea);
        if (pointerInsideButtonArea)
        {
            mhand.stopHelperHand();
            Singleton<FBScript>.Instance.Invite();

        }
    }
}
