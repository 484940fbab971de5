/*
 * Button that opens the in-app purchase panel and then turns itself off until an event re-enables
 * it. Pressing roll-the-dice turns it off and hides the helper hand. Collect animations finishing,
 * the purchase panel closing or the first multiplier being collected all route to
 * CollectAnimationsFinihed. That handler re-enables the button unless the tutorial is running.
 * Subscriptions follow OnEnable and OnDisable.
 */
using UnityEngine;

public class BuyPowerUpsButton : GButton {

	public ParticleSystem enabledParticlueSistem;
	public HelperHand mHelperHand;

	// Use this for initialization
	void Awake () {
	
		// The hand starts hidden; only ShowPointingHand(true) shows it.
		mHelperHand.gameObject.SetActive(false);
	}

	public override void Start()
	{
			base.Start();
	}

	void OnEnable() 
	{
		
		EventManager.StartListening(EventsInGame.RollTheDiceButtonPressed, RollTheDiceButtonPressed);
		EventManager.StartListening(EventsInGame.CollectAnimationsFinihed, CollectAnimationsFinihed);
		EventManager.StartListening(EventsInGame.InAppPurchasePanelClosed, CollectAnimationsFinihed);
		EventManager.StartListening(EventsInGame.FirstMultiplierCollected, CollectAnimationsFinihed);

	}
	
	void OnDisable() 
	{
		EventManager.StopListening(EventsInGame.RollTheDiceButtonPressed, RollTheDiceButtonPressed);
		EventManager.StopListening(EventsInGame.CollectAnimationsFinihed, CollectAnimationsFinihed);
		EventManager.StopListening(EventsInGame.InAppPurchasePanelClosed, CollectAnimationsFinihed);
		EventManager.StopListening(EventsInGame.FirstMultiplierCollected, CollectAnimationsFinihed);
	}

	

	/// <summary>
	/// Ignored unless _isActive. On a release inside the area it deactivates itself, so repeat taps
	/// do nothing until one of the re-enable events arrives.
	/// </summary>
	public override void OnEventReleased(bool pointerInsideButtonArea)
	{
		if (_isActive)
		{
			base.OnEventReleased(pointerInsideButtonArea);

			if (pointerInsideButtonArea)
			{

				ShowPointingHand(false);
				SetButtonActive(false);
				enabledParticlueSistem.Play();
			
				ShowInAppPurchasePanel();
			}
		}
	
	}

	public void ShowInAppPurchasePanel()
	{
		Singleton<InAppPurchasePanel>.Instance.SetActive();
		Singleton<InAppPurchasePanel>.Instance.InAppPurchasePanelShow();
	}

	void RollTheDiceButtonPressed()
	{
		SetButtonActive(false);
		ShowPointingHand(false);
	}

	// Event callback - after collecting all items has completed
	void CollectAnimationsFinihed()
	{
			
		// activate buton
		if (!BonusTutorialController.IsTutorialOn)
		{
			SetButtonActive (true);
		}
	}

	public void ShowPointingHand(bool show)
	{
		if(show)
		{
			mHelperHand.gameObject.SetActive(true);
		}
		else
		{
			// Hiding goes through stopHelperHand rather than SetActive(false) on the hand.
			mHelperHand.stopHelperHand();
		}
		
	}
}
