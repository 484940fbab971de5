/*
 * Drives the purchase panel's Animator through an integer "state" parameter (1 show, 2 hide, 3
 * idle), and raises opened or closed events alongside show and hide. While enabled, it listens for
 * purchase initialization and copies each localized price from Purchaser into persisted game data
 * by index.
 */
using UnityEngine;

public class InAppPurchasePanel : Singleton<InAppPurchasePanel> {

	private Animator mAnimator;

	public void Start() {

		// mAnimator is assigned only here, so the animation methods must not run before Start.
		mAnimator = gameObject.GetComponent<Animator> ();
	}

    private void OnEnable()
    {
        EventManager.StartListening(EventsInGame.InAppPurchaseInitialized, InAppPurchaseInitialized);
    }

    private void OnDisable()
    {
        EventManager.StopListening(EventsInGame.InAppPurchaseInitialized, InAppPurchaseInitialized);
    }
    
    private void InAppPurchaseInitialized()
    {
        // The loop is bounded by the Purchaser array, so InAppPurchaseProductPrices must be at
        // least as long.
        for (int i = 0; i < Purchaser.Instance.KProductIDLocalPrices.Length; i++)
        {
            GameDataManager.persData.InAppPurchaseProductPrices[i] = Purchaser.Instance.KProductIDLocalPrices[i];
        }
    }
    
    //ANIMATOR ======================

    public void InAppPurchasePanelIdle() {

		mAnimator.SetInteger ("state", 3);
	}

	public void InAppPurchasePanelShow() {

		mAnimator.SetInteger ("state", 1);
        EventManager.TriggerEvent(EventsInGame.InAppPurchasePanelOpened);
	}

	public void InAppPurchasePanelHide() {

		mAnimator.SetInteger ("state", 2);
        EventManager.TriggerEvent(EventsInGame.InAppPurchasePanelClosed);
	}

	public void SetInactive()
	{
		// Deactivating triggers OnDisable, which stops listening for price initialization until
		// SetActive runs.
		gameObject.SetActive (false);
	}

	public void SetActive()
	{
		gameObject.SetActive (true);
	}

}
