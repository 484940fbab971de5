/*
 * Controls which on-screen buttons accept input by switching the BoxCollider2D on three buttons:
 * roll, hearts and cart. It records which set is enabled, with NONE meaning none. The purchase
 * panel opening turns everything off and its closing turns the main set back on. Modal alerts save
 * the enabled set before disabling it and restore that set when hidden.
 */
using UnityEngine;

public class GameButtonSetsBG : MonoBehaviour {
	
	/// <summary>
	/// Built in Awake from the serialized fields, so SetButtonSet must not run before Awake.
	/// </summary>
	private GButton[] buttonSet_MainScreen;

	public enum ButtonSets {NONE, buttonSet_MainScreen};
	
	private ButtonSets buttonSetBeforePopUp;
	/// <summary>
	/// Starts as MainScreen, so a first modal alert saves MainScreen.
	/// </summary>
	private	ButtonSets enabledButtonSet = ButtonSets.buttonSet_MainScreen;
	
	[SerializeField]private GButton rollTheDiceButton;
	[SerializeField]private GButton HeartsButton;

	[SerializeField]private GButton CartButton;
	
	void Awake()
	{
		
		buttonSet_MainScreen = new GButton[3];
		buttonSet_MainScreen[0] = rollTheDiceButton;
		buttonSet_MainScreen[1] = HeartsButton;
		buttonSet_MainScreen[2] = CartButton;
	}
	
	void OnEnable() 
	{
		
		EventManager.StartListening(EventsInGame.InAppPurchasePanelOpened, DisableAllButtonSets);
		EventManager.StartListening(EventsInGame.InAppPurchasePanelClosed, InAppPurchasePanelClosed);
		
		EventManager.StartListening(EventsInGame.ShowModalAlert, MenuPopUPDisplayed);
		EventManager.StartListening(EventsInGame.HideModalAlert, MenuPopUPHidden);
	}
	
	void OnDisable() 
	{
		
		EventManager.StopListening(EventsInGame.InAppPurchasePanelOpened, DisableAllButtonSets);
		EventManager.StopListening(EventsInGame.InAppPurchasePanelClosed, InAppPurchasePanelClosed);
		
		EventManager.StopListening(EventsInGame.ShowModalAlert, MenuPopUPDisplayed);
		EventManager.StopListening(EventsInGame.HideModalAlert, MenuPopUPHidden);
	}
	
	
	public void DisableAllButtonSets()
	{
		SetButtonSet(false,ButtonSets.buttonSet_MainScreen);
		
		enabledButtonSet = ButtonSets.NONE;
		
	}
	
	/// <summary>
	/// NONE maps to no array and returns with nothing changed. Passing false clears the record only
	/// if it named this set. Buttons without a BoxCollider2D are skipped.
	/// </summary>
	public void SetButtonSet(bool value, ButtonSets buttonSet)
	{
		GButton[] buttons = null;
		switch (buttonSet) {
		case ButtonSets.buttonSet_MainScreen:
			buttons = buttonSet_MainScreen;
			break;
		}
		
		if (buttons == null)
		{
			return;
		}
		
		if (value)
		{
			enabledButtonSet = buttonSet;	
		}
		
		else if (enabledButtonSet == buttonSet)
		{
			enabledButtonSet = ButtonSets.NONE;
			
		}
		
		for (int i =0;i< buttons.Length;i++)
		{
			if (buttons[i].GetComponent<BoxCollider2D>())
			{
				buttons[i].GetComponent<BoxCollider2D>().enabled = value;
			}
		}
		
	}

	/// <summary>
	/// Leaves enabledButtonSet at NONE, so this one-button state is not recorded and a modal alert
	/// will not save it.
	/// </summary>
	public void EnableMermaidButton()
	{
		DisableAllButtonSets();

		rollTheDiceButton.GetComponent<BoxCollider2D>().enabled = true;
	}

	public void EnableHealUIButton()
	{
		DisableAllButtonSets();
		HeartsButton.GetComponent<BoxCollider2D>().enabled = true;

		HeartsButton.GetComponent<PowerUpHealth>().ShowPointingHand(true);

	}
	
	/// <summary>
	/// The disable call only resets state; the net result is all three colliders on and MainScreen
	/// recorded.
	/// </summary>
	private void InAppPurchasePanelClosed()
	{
		DisableAllButtonSets();
		SetButtonSet(true, ButtonSets.buttonSet_MainScreen);
		
	}
	
	/// <summary>
	/// Saves only when a set is enabled, so a second alert while buttons are off cannot overwrite
	/// the saved set with NONE.
	/// </summary>
	private void MenuPopUPDisplayed()
	{
		if (enabledButtonSet != ButtonSets.NONE)
		{
			buttonSetBeforePopUp = enabledButtonSet;
		}
		SetButtonSet(false,ButtonSets.buttonSet_MainScreen);
	}
	
	private void MenuPopUPHidden()
	{
		// If nothing was ever saved, the field holds NONE (the enum's first member) and
		// SetButtonSet changes nothing.
		SetButtonSet(true,buttonSetBeforePopUp);

	}
	
}
