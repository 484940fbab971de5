/*
 * Switches which group of buttons can be pressed in response to game events. Each handler turns
 * groups off and on through SetButtonSet, which toggles the BoxCollider2D and active look of every
 * button in a group and records the last enabled group in enabledButtonSet. The leaderboard, modal
 * alert and Facebook handlers restore the group saved in buttonSetBeforePopUp on close, so their
 * open and close events must arrive in pairs. Awake starts with every group disabled.
 */
using UnityEngine;

public class GameButtonSets : MonoBehaviour
{
	public GButton[] buttonSet_MainScreen;

	public GButton[] buttonSet_Autoplay;

	public GButton[] buttonSet_Paytable;

	public GButton[] buttonSet_Bonus;

	public GButton[] buttonSet_Double;

	/// <summary>
	/// The last group enabled. It is NONE when nothing is on, and holds the leaderboard marker
	/// while the leaderboard is open; that marker has no array of its own.
	/// </summary>
	private GameButtonSets.ButtonSets enabledButtonSet;

	/// <summary>
	/// The group to restore when a popup closes; it starts as NONE, and restoring NONE does
	/// nothing.
	/// </summary>
	private GameButtonSets.ButtonSets buttonSetBeforePopUp;

	private void Awake()
	{
		this.DisableAllButtonSets();
	}

	/// <summary>
	/// Spins, the wheel, the double game, level promotion, menus, scene promotion and the purchase
	/// panel opening all disable every group; the matching end events bring the main screen group
	/// back.
	/// </summary>
	private void OnEnable()
	{
		EventManager.StartListening(EventsInGame.PaytableOpened, new UnityEngine.Events.UnityAction(this.EnablePaytableButtonSet));
		EventManager.StartListening(EventsInGame.PaytableClosed, new UnityEngine.Events.UnityAction(this.DisablePaytableButtonSet));
		EventManager.StartListening(EventsInGame.SpinHasStarted, new UnityEngine.Events.UnityAction(this.DisableAllButtonSets));
		EventManager.StartListening(EventsInGame.StartSpinWheelOfFortune, new UnityEngine.Events.UnityAction(this.DisableAllButtonSets));
		EventManager.StartListening(EventsInGame.SpinHasEnded, new UnityEngine.Events.UnityAction(this.SpinHasEnded));
		EventManager.StartListening(EventsInGame.StartDoubleGame, new UnityEngine.Events.UnityAction(this.DisableAllButtonSets));
		EventManager.StartListening(EventsInGame.WheelIsInPostion, new UnityEngine.Events.UnityAction(this.WheelIsInPostion));
		EventManager.StartListening(EventsInGame.PromoteLevelStarted, new UnityEngine.Events.UnityAction(this.DisableAllButtonSets));
		EventManager.StartListening(EventsInGame.PromoteLevelEnded, new UnityEngine.Events.UnityAction(this.PromoteLevelEnded));
		EventManager.StartListening(EventsInGame.MainMenuClosed, new UnityEngine.Events.UnityAction(this.MainMenuClosed));
		EventManager.StartListening(EventsInGame.MainMenuOpened, new UnityEngine.Events.UnityAction(this.DisableAllButtonSets));
		EventManager.StartListening(EventsInGame.FacebookOpened, new UnityEngine.Events.UnityAction(this.FacebookOpened));
		EventManager.StartListening(EventsInGame.FacebookClosed, new UnityEngine.Events.UnityAction(this.FacebookClosed));
		EventManager.StartListening(EventsInGame.PromoteToNextScene, new UnityEngine.Events.UnityAction(this.DisableAllButtonSets));
		EventManager.StartListening(EventsInGame.InAppPurchasePanelOpened, new UnityEngine.Events.UnityAction(this.DisableAllButtonSets));
		EventManager.StartListening(EventsInGame.InAppPurchasePanelClosed, new UnityEngine.Events.UnityAction(this.InAppPurchasePanelClosed));
		EventManager.StartListening(EventsInGame.MainMenuOpenedFromScene, new UnityEngine.Events.UnityAction(this.DisableAllButtonSets));
		EventManager.StartListening(EventsInGame.OpenLeadearboard, new UnityEngine.Events.UnityAction(this.OpenLeadearboard));
		EventManager.StartListening(EventsInGame.CloseLeadearboard, new UnityEngine.Events.UnityAction(this.CloseLeadearBoard));
		EventManager.StartListening(EventsInGame.ShowModalAlert, new UnityEngine.Events.UnityAction(this.ShowModalAlert));
		EventManager.StartListening(EventsInGame.HideModalAlert, new UnityEngine.Events.UnityAction(this.HideModalAlert));
		EventManager.StartListening(EventsInGame.DoubleGameEndedYouLost, new UnityEngine.Events.UnityAction(this.SpinHasEnded));
		EventManager.StartListening(EventsInGame.DoubleGameEndedYouWon, new UnityEngine.Events.UnityAction(this.SpinHasEnded));
	}

	private void OnDisable()
	{
		EventManager.StopListening(EventsInGame.PaytableOpened, new UnityEngine.Events.UnityAction(this.EnablePaytableButtonSet));
		EventManager.StopListening(EventsInGame.PaytableClosed, new UnityEngine.Events.UnityAction(this.DisablePaytableButtonSet));
		EventManager.StopListening(EventsInGame.SpinHasStarted, new UnityEngine.Events.UnityAction(this.DisableAllButtonSets));
		EventManager.StopListening(EventsInGame.SpinHasEnded, new UnityEngine.Events.UnityAction(this.SpinHasEnded));
		EventManager.StopListening(EventsInGame.StartDoubleGame, new UnityEngine.Events.UnityAction(this.DisableAllButtonSets));
		EventManager.StopListening(EventsInGame.WheelIsInPostion, new UnityEngine.Events.UnityAction(this.WheelIsInPostion));
		EventManager.StopListening(EventsInGame.PromoteLevelStarted, new UnityEngine.Events.UnityAction(this.DisableAllButtonSets));
		EventManager.StopListening(EventsInGame.PromoteLevelEnded, new UnityEngine.Events.UnityAction(this.PromoteLevelEnded));
		EventManager.StopListening(EventsInGame.MainMenuClosed, new UnityEngine.Events.UnityAction(this.MainMenuClosed));
		EventManager.StopListening(EventsInGame.MainMenuOpened, new UnityEngine.Events.UnityAction(this.DisableAllButtonSets));
		EventManager.StopListening(EventsInGame.FacebookOpened, new UnityEngine.Events.UnityAction(this.FacebookOpened));
		EventManager.StopListening(EventsInGame.FacebookClosed, new UnityEngine.Events.UnityAction(this.FacebookClosed));
		EventManager.StopListening(EventsInGame.PromoteToNextScene, new UnityEngine.Events.UnityAction(this.DisableAllButtonSets));
		EventManager.StopListening(EventsInGame.InAppPurchasePanelOpened, new UnityEngine.Events.UnityAction(this.DisableAllButtonSets));
		EventManager.StopListening(EventsInGame.InAppPurchasePanelClosed, new UnityEngine.Events.UnityAction(this.InAppPurchasePanelClosed));
		EventManager.StopListening(EventsInGame.MainMenuOpenedFromScene, new UnityEngine.Events.UnityAction(this.DisableAllButtonSets));
		EventManager.StopListening(EventsInGame.OpenLeadearboard, new UnityEngine.Events.UnityAction(this.OpenLeadearboard));
		EventManager.StopListening(EventsInGame.CloseLeadearboard, new UnityEngine.Events.UnityAction(this.CloseLeadearBoard));
		EventManager.StopListening(EventsInGame.ShowModalAlert, new UnityEngine.Events.UnityAction(this.ShowModalAlert));
		EventManager.StopListening(EventsInGame.HideModalAlert, new UnityEngine.Events.UnityAction(this.HideModalAlert));
		EventManager.StopListening(EventsInGame.StartSpinWheelOfFortune, new UnityEngine.Events.UnityAction(this.DisableAllButtonSets));
		EventManager.StopListening(EventsInGame.DoubleGameEndedYouLost, new UnityEngine.Events.UnityAction(this.SpinHasEnded));
		EventManager.StopListening(EventsInGame.DoubleGameEndedYouWon, new UnityEngine.Events.UnityAction(this.SpinHasEnded));
	}

	/// <summary>
	/// The last step sets NONE even when the record held the leaderboard marker, which none of the
	/// calls above would clear.
	/// </summary>
	private void DisableAllButtonSets()
	{
		this.SetButtonSet(false, GameButtonSets.ButtonSets.buttonSet_MainScreen);
		this.SetButtonSet(false, GameButtonSets.ButtonSets.buttonSet_Autoplay);
		this.SetButtonSet(false, GameButtonSets.ButtonSets.buttonSet_Paytable);
		this.SetButtonSet(false, GameButtonSets.ButtonSets.buttonSet_Bonus);
		this.SetButtonSet(false, GameButtonSets.ButtonSets.buttonSet_Double);
		this.enabledButtonSet = GameButtonSets.ButtonSets.NONE;
	}

	/// <summary>
	/// NONE and the leaderboard marker map to no array, so they return early without changing any
	/// button or the record.
	/// </summary>
	private void SetButtonSet(bool value, GameButtonSets.ButtonSets buttonSet)
	{
		GButton[] array = null;
		switch (buttonSet)
		{
		case GameButtonSets.ButtonSets.buttonSet_Autoplay:
			array = this.buttonSet_Autoplay;
			break;
		case GameButtonSets.ButtonSets.buttonSet_MainScreen:
			array = this.buttonSet_MainScreen;
			break;
		case GameButtonSets.ButtonSets.buttonSet_Paytable:
			array = this.buttonSet_Paytable;
			break;
		case GameButtonSets.ButtonSets.buttonSet_Bonus:
			array = this.buttonSet_Bonus;
			break;
		case GameButtonSets.ButtonSets.buttonSet_Double:
			array = this.buttonSet_Double;
			break;
		}
		if (array == null)
		{
			return;
		}
		// Only one group is tracked: enabling a second group while another is on leaves the first
		// enabled but unrecorded, and disabling a group clears the record only if it was the
		// recorded one.
		if (value)
		{
			this.enabledButtonSet = buttonSet;
		}
		else if (this.enabledButtonSet == buttonSet)
		{
			this.enabledButtonSet = GameButtonSets.ButtonSets.NONE;
		}
		for (int i = 0; i < array.Length; i++)
		{
			// Buttons without a BoxCollider2D are skipped entirely, so their look is not changed
			// either.
			if (array[i].GetComponent<BoxCollider2D>())
			{
				array[i].GetComponent<BoxCollider2D>().enabled = value;
				array[i].SetButtonActive(value);
			}
		}
	}

	private void EnablePaytableButtonSet()
	{
		this.DisableAllButtonSets();
		this.SetButtonSet(true, GameButtonSets.ButtonSets.buttonSet_Paytable);
	}

	/// <summary>
	/// Ends with only the main screen group enabled and recorded.
	/// </summary>
	private void DisablePaytableButtonSet()
	{
		this.DisableAllButtonSets();
		this.SetButtonSet(false, GameButtonSets.ButtonSets.buttonSet_Paytable);
		this.SetButtonSet(true, GameButtonSets.ButtonSets.buttonSet_MainScreen);
	}

	/// <summary>
	/// Enables the double group on top of whatever is already on, without disabling other groups.
	/// </summary>
	private void WheelIsInPostion()
	{
		this.SetButtonSet(true, GameButtonSets.ButtonSets.buttonSet_Double);
	}

	/// <summary>
	/// Also handles both endings of the double game. The main screen returns only when no mini game
	/// line is set (index -1) and no scene promotion is pending; otherwise every group stays as it
	/// was.
	/// </summary>
	private void SpinHasEnded()
	{
		if (Singleton<GReelsController>.Instance.mMiniGameLineIndex == -1 && !Singleton<ExperienceBootleScale>.Instance.AboutToPromoteScene)
		{
			this.DisableAllButtonSets();
			this.SetButtonSet(true, GameButtonSets.ButtonSets.buttonSet_MainScreen);
		}
	}

	/// <summary>
	/// Same gate as SpinHasEnded plus no spin in progress, so a level-up that ends during a spin
	/// does not unlock buttons.
	/// </summary>
	private void PromoteLevelEnded()
	{
		if (Singleton<GReelsController>.Instance.mMiniGameLineIndex == -1 && !Singleton<ExperienceBootleScale>.Instance.AboutToPromoteScene && !SpinButton.ISSpinning)
		{
			this.DisableAllButtonSets();
			this.SetButtonSet(true, GameButtonSets.ButtonSets.buttonSet_MainScreen);
		}
	}

	private void InAppPurchasePanelClosed()
	{
		this.DisableAllButtonSets();
		this.SetButtonSet(true, GameButtonSets.ButtonSets.buttonSet_MainScreen);
	}

	/// <summary>
	/// The buttons come back 0.6 seconds later. Invoke looks the method up by name, so renaming
	/// enableMainScreenButtons stops this without a compile error.
	/// </summary>
	private void MainMenuClosed()
	{
		this.DisableAllButtonSets();
		base.Invoke("enableMainScreenButtons", 0.6f);
	}

	private void enableMainScreenButtons()
	{
		this.SetButtonSet(true, GameButtonSets.ButtonSets.buttonSet_MainScreen);
	}

	/// <summary>
	/// Saves the current group unless nothing is on, then disables every group except the double
	/// group. The leaderboard marker is set last, after the disable calls may have cleared the
	/// record to NONE.
	/// </summary>
	private void OpenLeadearboard()
	{
		if (this.enabledButtonSet != GameButtonSets.ButtonSets.NONE)
		{
			this.buttonSetBeforePopUp = this.enabledButtonSet;
		}
		this.SetButtonSet(false, GameButtonSets.ButtonSets.buttonSet_MainScreen);
		this.SetButtonSet(false, GameButtonSets.ButtonSets.buttonSet_Autoplay);
		this.SetButtonSet(false, GameButtonSets.ButtonSets.buttonSet_Paytable);
		this.SetButtonSet(false, GameButtonSets.ButtonSets.buttonSet_Bonus);
		this.enabledButtonSet = GameButtonSets.ButtonSets.buttonSet_Leadearboard;
	}

	/// <summary>
	/// Enabling the saved group replaces the marker with it; if the saved group is NONE, the call
	/// returns early and the marker stays.
	/// </summary>
	private void CloseLeadearBoard()
	{
		this.SetButtonSet(true, this.buttonSetBeforePopUp);
	}

	/// <summary>
	/// While the leaderboard is open, the marker is not saved, so buttonSetBeforePopUp keeps the
	/// group from before the leaderboard. The disable calls leave the marker in place because it
	/// never matches a real group.
	/// </summary>
	private void ShowModalAlert()
	{
		if (this.enabledButtonSet != GameButtonSets.ButtonSets.NONE && this.enabledButtonSet != GameButtonSets.ButtonSets.buttonSet_Leadearboard)
		{
			this.buttonSetBeforePopUp = this.enabledButtonSet;
		}
		this.SetButtonSet(false, GameButtonSets.ButtonSets.buttonSet_MainScreen);
		this.SetButtonSet(false, GameButtonSets.ButtonSets.buttonSet_Autoplay);
		this.SetButtonSet(false, GameButtonSets.ButtonSets.buttonSet_Paytable);
		this.SetButtonSet(false, GameButtonSets.ButtonSets.buttonSet_Bonus);
	}

	/// <summary>
	/// Skipped while the leaderboard marker is set, so an alert closing over the leaderboard does
	/// not unlock the buttons beneath it.
	/// </summary>
	private void HideModalAlert()
	{
		if (this.enabledButtonSet != GameButtonSets.ButtonSets.buttonSet_Leadearboard)
		{
			this.SetButtonSet(true, this.buttonSetBeforePopUp);
		}
	}

	/// <summary>
	/// Unlike the leaderboard, opening Facebook saves nothing, so closing it restores whatever an
	/// earlier popup saved.
	/// </summary>
	public void FacebookOpened()
	{
		this.DisableAllButtonSets();
	}

	/// <summary>
	/// While the out-of-credit popup is showing, the groups are left disabled.
	/// </summary>
	public void FacebookClosed()
	{
		if (!Singleton<OutOfCreditPopUp>.Instance.gameObject.activeInHierarchy)
		{
			this.DisableAllButtonSets();
			this.SetButtonSet(true, this.buttonSetBeforePopUp);
		}
	}

	/// <summary>
	/// NONE is first, so it is the default value of both fields.
	/// </summary>
	private enum ButtonSets
	{
		NONE,
		buttonSet_MainScreen,
		buttonSet_Autoplay,
		buttonSet_Paytable,
		buttonSet_Bonus,
		buttonSet_Double,
		buttonSet_Leadearboard
	}
}
