/*
 * A release inside the button first activates the InAppPurchasePanel singleton, then runs its show
 * routine, in that order.
 */
using UnityEngine;

public class ShoppingButtonMainMenu : GButton
{
    public override void OnEventReleased(bool pointerInsideButtonArea)
    {
        base.OnEventReleased(pointerInsideButtonArea);
        if (pointerInsideButtonArea)
        {
            ShowInAppPurchasePanel();
        }
    }

    public void ShowInAppPurchasePanel()
    {
        Singleton<InAppPurchasePanel>.Instance.SetActive();
        Singleton<InAppPurchasePanel>.Instance.InAppPurchasePanelShow();
    }
}
