/*
 * Switches whole groups of menu buttons on and off through their BoxCollider2D, so only the group
 * of the panel on top takes taps. Handlers registered in OnEnable react to the main menu, purchase
 * panel, leaderboard, social popup and modal alert opening or closing. enabledButtonSet tracks the
 * live group, and buttonSetBeforePopUp keeps the group to bring back when a popup or alert goes
 * away.
 */
using UnityEngine;

public class MainMenuButtonSet : MonoBehaviour {
    /// <summary>
    /// buttonSet_Leadearboard marks the leaderboard as on top but has no button array here, so
    /// SetButtonSet ignores it.
    /// </summary>
    private enum ButtonSets { NONE, buttonSet_MainMenu, buttonSet_InAppPurchase, buttonSet_Leadearboard };
	
	public GButton[] buttonSet_MainMenu;
	public GButton[] buttonSet_InAppPurchase;
	
    /// <summary>
    /// Defaults to NONE, the first enum value, which SetButtonSet treats as a no-op when restoring.
    /// </summary>
    private ButtonSets buttonSetBeforePopUp;
    private ButtonSets enabledButtonSet = ButtonSets.buttonSet_MainMenu;
    
	void OnEnable () {
        EventManager.StartListening(EventsInGame.MainMenuOpened, MainMenuOpened);
        EventManager.StartListening(EventsInGame.MainMenuClosed, MainMenuClosed);
        EventManager.StartListening(EventsInGame.FacebookOpened, FacebookOpened);
        EventManager.StartListening(EventsInGame.FacebookClosed, FacebookClosed);
        EventManager.StartListening(EventsInGame.InAppPurchasePanelOpened, InAppPurchasePanelOpened);
        EventManager.StartListening(EventsInGame.InAppPurchasePanelClosed, EnableMenuButtons);
		EventManager.StartListening(EventsInGame.DissableMenuButtons, DisableAllButtonSets);
        
        EventManager.StartListening(EventsInGame.OpenLeadearboard, OpenLeadearboard);
        EventManager.StartListening(EventsInGame.CloseLeadearboard, CloseLeadearBoard);

        EventManager.StartListening(EventsInGame.ShowModalAlert, ShowModalAlert);
        EventManager.StartListening(EventsInGame.HideModalAlert, HideModalAlert);

	}
    private void OnDisable()
    {
        EventManager.StopListening(EventsInGame.MainMenuOpened, MainMenuOpened);
        EventManager.StopListening(EventsInGame.MainMenuClosed, MainMenuClosed);
        EventManager.StopListening(EventsInGame.FacebookOpened, FacebookOpened);
        EventManager.StopListening(EventsInGame.FacebookClosed, FacebookClosed);
        EventManager.StopListening(EventsInGame.InAppPurchasePanelOpened, InAppPurchasePanelOpened);
        EventManager.StopListening(EventsInGame.InAppPurchasePanelClosed, EnableMenuButtons);
		EventManager.StopListening(EventsInGame.DissableMenuButtons, DisableAllButtonSets);
       
		EventManager.StopListening(EventsInGame.OpenLeadearboard, OpenLeadearboard);
        EventManager.StopListening(EventsInGame.CloseLeadearboard, CloseLeadearBoard);

        EventManager.StopListening(EventsInGame.CloseLeadearboard, HideModalAlert);
        EventManager.StopListening(EventsInGame.ShowModalAlert, ShowModalAlert);
		EventManager.StopListening(EventsInGame.HideModalAlert, HideModalAlert);
    }

	public void DisableAllButtonSets(){
        SetButtonSet(false, ButtonSets.buttonSet_MainMenu);
        SetButtonSet(false, ButtonSets.buttonSet_InAppPurchase);

        // Cleared explicitly because SetButtonSet only clears the marker when it equals the group
        // being disabled, which would otherwise leave buttonSet_Leadearboard in place.
        enabledButtonSet = ButtonSets.NONE;
	}
	
	private void SetButtonSet(bool value, ButtonSets buttonSet){
		GButton[] buttonSetArr = null;
        switch (buttonSet)
        {
            case ButtonSets.buttonSet_MainMenu: buttonSetArr = buttonSet_MainMenu;  break;
            case ButtonSets.buttonSet_InAppPurchase: buttonSetArr = buttonSet_InAppPurchase; break;
        }
		
		// NONE, buttonSet_Leadearboard and an unassigned array all return here before
		// enabledButtonSet changes.
		if(buttonSetArr == null){ return; }
		
		if(value){ enabledButtonSet = buttonSet; }
        else if (enabledButtonSet == buttonSet) { enabledButtonSet = ButtonSets.NONE; }
		
		for(int i=0; i<buttonSetArr.Length; i++){
            // Buttons without a BoxCollider2D are skipped. Only the collider's enabled flag
            // changes, and the GButton itself stays active.
            if (buttonSetArr[i].GetComponent<BoxCollider2D>())
            {
                buttonSetArr[i].GetComponent<BoxCollider2D>().enabled = value;
			}
		}
    }
    
    
    #region OpenClosePanels
	public void MainMenuOpened(){
        DisableAllButtonSets();
        enabledButtonSet = ButtonSets.buttonSet_MainMenu;
		// The group is marked live at once, but its colliders come on 0.6 seconds later. Invoke
		// finds the method by this string, so it must match enableMenuButtons. MainMenuClosed and
		// ShowModalAlert cancel the pending call.
		Invoke("enableMenuButtons",0.6f);
	}
	private void enableMenuButtons(){
        SetButtonSet(true, ButtonSets.buttonSet_MainMenu);
	}

    public void MainMenuClosed()
    {
        // Cancels a pending delayed enable so the closed menu's buttons stay off.
        CancelInvoke();
        DisableAllButtonSets();
    }

    public void FacebookOpened()
    {
        // Only a live group is remembered, so opening while everything is off does not overwrite
        // the saved group with NONE.
        if (enabledButtonSet != ButtonSets.NONE) { buttonSetBeforePopUp = enabledButtonSet; }
        DisableAllButtonSets();
    }

    public void FacebookClosed()
    {
        // The groups stay off while a modal dialog is still active.
        if (Singleton<ModalaDialogController>.Instance.GetActiveMessage() == ModalaDialogController.ModalType.None)
        {
            DisableAllButtonSets();
            SetButtonSet(true, buttonSetBeforePopUp);
        }
	}
	public void EnableMenuButtons(){
        DisableAllButtonSets();
        SetButtonSet(true, ButtonSets.buttonSet_MainMenu);
	}
	public void InAppPurchasePanelOpened(){
        DisableAllButtonSets();
        SetButtonSet(true, ButtonSets.buttonSet_InAppPurchase);
	}

    private void OpenLeadearboard()
    {
        if (enabledButtonSet != ButtonSets.NONE) { buttonSetBeforePopUp = enabledButtonSet; }
        SetButtonSet(false, ButtonSets.buttonSet_InAppPurchase);
        SetButtonSet(false, ButtonSets.buttonSet_MainMenu);
        enabledButtonSet = ButtonSets.buttonSet_Leadearboard;
    }
    private void CloseLeadearBoard()
    {
        SetButtonSet(true, buttonSetBeforePopUp);
    }
    private void ShowModalAlert()
    {
        // Skipping the leaderboard marker keeps the group saved when the leaderboard opened, and
        // CloseLeadearBoard later restores that group.
        if (enabledButtonSet != ButtonSets.NONE && enabledButtonSet != ButtonSets.buttonSet_Leadearboard) { buttonSetBeforePopUp = enabledButtonSet; }
		// Cancels a pending delayed main-menu enable so it cannot switch buttons on underneath the
		// alert.
		CancelInvoke();
        SetButtonSet(false, ButtonSets.buttonSet_InAppPurchase);
        SetButtonSet(false, ButtonSets.buttonSet_MainMenu);
    }
    private void HideModalAlert()
    {
        // While the leaderboard is on top, hiding the alert leaves every group off.
        if (enabledButtonSet != ButtonSets.buttonSet_Leadearboard) { SetButtonSet(true, buttonSetBeforePopUp); }
    }

    #endregion
}
