/*
 * On a release inside, stops the helper hand and calls FBLogin on FBScript when the internet is
 * connected. Otherwise it shows a modal no-connection warning.
 */
using UnityEngine;

public class MessageButtonMainMenu : GButton
{
    public HelperHand mhand;
    public override void OnEventReleased(bool pointerInsideButtonArea)
    {
        base.OnEventReleased(pointerInsideButtonArea);
        if (pointerInsideButtonArea)
        {
            mhand.stopHelperHand();
            if (FBScript.IsInternetConnected)
            {
                Singleton<FBScript>.Instance.FBLogin();
            }
            else
            {
                Singleton<ModalAlert>.Instance.ShowModalMessage("No internet connection!",
                       "Warning", 0, 0, 0);
            }
        }
    }
}
