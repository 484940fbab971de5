/*
 * Drives an in-app purchase panel through an Animator "state" integer and reacts to game events.
 * OnEnable subscribes handlers and OnDisable removes the same ones, so events reach the panel only
 * while it is active. Show and hide update the static IsOppened flag and broadcast open or close
 * events, and either scene purchase event hides the panel.
 */
using UnityEngine;

public class FastInAppPurchasePanel : Singleton<FastInAppPurchasePanel>
{
    public static bool IsOppened = false;

    Animator mAnimator;
    public void Start()
    {
        // The Animator must be on the same GameObject, because every show, hide and idle call uses
        // it.
        mAnimator = this.gameObject.GetComponent<Animator>();

        // Neither level offer is visible until a FastPurchaseLevel2 or FastPurchaseLevel3 event
        // picks one.
        fastPurchaseLevel2Obj.SetActive(false);
        fastPurchaseLevel3Obj.SetActive(false);

    }


    #region UI_Animations

    private void OnEnable()
    {
        EventManager.StartListening(EventsInGame.InAppPurchaseInitialized, InAppPurchaseInitialized);
        EventManager.StartListening(EventsInGame.FastPurchaseLevel2, FastPurchaseLevel2);
        EventManager.StartListening(EventsInGame.FastPurchaseLevel3, FastPurchaseLevel3);
        EventManager.StartListening(EventsInGame.InAppScene2Purchased, InAppPurchasePanelHide);
        EventManager.StartListening(EventsInGame.InAppScene3Purchased, InAppPurchasePanelHide);
    }

    private void OnDisable()
    {
        EventManager.StopListening(EventsInGame.InAppPurchaseInitialized, InAppPurchaseInitialized);
        EventManager.StopListening(EventsInGame.FastPurchaseLevel2, FastPurchaseLevel2);
        EventManager.StopListening(EventsInGame.FastPurchaseLevel3, FastPurchaseLevel3);
        EventManager.StopListening(EventsInGame.InAppScene2Purchased, InAppPurchasePanelHide);
        EventManager.StopListening(EventsInGame.InAppScene3Purchased, InAppPurchasePanelHide);
    }


    void InAppPurchaseInitialized()
    {
        // The loop length comes from Purchaser's price array, so the saved price array needs at
        // least that many slots; price n is copied to slot n.
        for (int n = 0; n < Purchaser.Instance.KProductIDLocalPrices.Length; n++)
        {
            GameDataManager.persData.InAppPurchaseProductPrices[n] = Purchaser.Instance.KProductIDLocalPrices[n];

        }
    }


    public void InAppPurchasePanelIdle()
    {
        // The panel states are 3 for idle, 1 for shown and 2 for hidden.
        mAnimator.SetInteger("state", 3);
    }

    public void InAppPurchasePanelShow()
    {
        IsOppened = true;
        mAnimator.SetInteger("state", 1);
        EventManager.TriggerEvent(EventsInGame.InAppPurchasePanelOpened);

    }
    public void InAppPurchasePanelHide()
    {
        IsOppened = false;
        mAnimator.SetInteger("state", 2);
        EventManager.TriggerEvent(EventsInGame.InAppPurchasePanelClosed);
    }
    public void SetInactive()
    {
        this.gameObject.SetActive(false);
    }
    public void SetActive()
    {
        this.gameObject.SetActive(true);
    }
    #endregion


    public GameObject fastPurchaseLevel2Obj;
    public GameObject fastPurchaseLevel3Obj;
    public TMPro.TextMeshPro fastPurchaseBackgroundLabel;
    void FastPurchaseLevel2()
    {
        // Showing one level offer always hides the other, so only one is visible at a time.
        fastPurchaseLevel2Obj.SetActive(true);
        fastPurchaseLevel3Obj.SetActive(false);
        // Scene index 0 supplies the unlock level shown here, and the FastPurchaseLevel3 handler
        // uses index 1.
        fastPurchaseBackgroundLabel.text = "<size=6>This slot is locked.</size>\nReach level " + ExperienceManager.Instance.getMaxLevelPerScene(0) + "  on Beach Slot to unlock or unlock it right now. It's almost free!";
    }
    void FastPurchaseLevel3()
    {
        fastPurchaseLevel3Obj.SetActive(true);
        fastPurchaseLevel2Obj.SetActive(false);
        fastPurchaseBackgroundLabel.text = "<size=6>This slot is locked.</size>\nReach level " + ExperienceManager.Instance.getMaxLevelPerScene(1) + "  on Vacation House Slot to unlock or unlock it right now. It's almost free!";
    }
}
