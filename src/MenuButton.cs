/*
 * In-scene button whose label and action follow the slot round. It opens the main menu, offers to
 * double the last spin's win, then collects the gamble result. Spin, wheel and double-game events
 * move it between states through EnableButtonState, which records the state and swaps the three
 * labels and the animator's Double flag. During level promotion, the state is still recorded but
 * the display stays on the menu label, and PromoteLevelEnded replays the recorded state.
 */
using UnityEngine;
using GamesClasses;
using UnityEngine.Analytics;
using TMPro;

[RequireComponent(typeof(Animator))]
public class MenuButton : GButton {
	/// <summary>
	/// collectState_ideling and collectState_spining are waiting states covering the span from
	/// starting the double game until the wheel stops.
	/// </summary>
	private enum MenuButtonState { menuState, doubleState, collectState, collectState_ideling, collectState_spining };
    public GameObject doubleLabel;
    public TextMeshPro doubleLabelText;
	public GameObject collectLabel;
	public TextMeshPro collectLabelText;
	public GameObject menuLabel;
	
	private Animator animator;
	/// <summary>
	/// Starts as menuState, the first enum value.
	/// </summary>
	private MenuButtonState buttonState;
	private bool promotingLevel = false;
	
	public override void Start () {
		base.Start();
		animator = base.gameObject.GetComponentInChildren<Animator>();
	}
	
    private void OnEnable()
    {
        EventManager.StartListening(EventsInGame.PhoneBackButtonPressed, PhoneBackButtonPressed);
        EventManager.StartListening(EventsInGame.SpinHasEnded, spinHasEndded);
        EventManager.StartListening(EventsInGame.SpinHasStarted, spinHasStarted);
        EventManager.StartListening(EventsInGame.StartSpinWheelOfFortune, StartSpinWheelOfFortune);
        EventManager.StartListening(EventsInGame.WheelIsInPostion, showCollectButton);
		EventManager.StartListening(EventsInGame.DoubleGameEndedYouLost, showMenutButton);
		EventManager.StartListening(EventsInGame.DoubleGameEndedYouWon, showMenutButton);
		EventManager.StartListening(EventsInGame.PromoteLevelStarted, PromoteLevelStarted);
		EventManager.StartListening(EventsInGame.PromoteLevelEnded, PromoteLevelEnded);
    }
    private void OnDisable()
    {
        EventManager.StopListening(EventsInGame.PhoneBackButtonPressed, PhoneBackButtonPressed);
        EventManager.StopListening(EventsInGame.SpinHasEnded, spinHasEndded);
        EventManager.StopListening(EventsInGame.SpinHasStarted, spinHasStarted);
        EventManager.StopListening(EventsInGame.StartSpinWheelOfFortune, StartSpinWheelOfFortune);
        EventManager.StopListening(EventsInGame.WheelIsInPostion, showCollectButton);
		EventManager.StopListening(EventsInGame.DoubleGameEndedYouLost, showMenutButton);
		EventManager.StopListening(EventsInGame.DoubleGameEndedYouWon, showMenutButton);
		EventManager.StopListening(EventsInGame.PromoteLevelStarted, PromoteLevelStarted);
		EventManager.StopListening(EventsInGame.PromoteLevelEnded, PromoteLevelEnded);
    }

    public override void OnEventPressed()
    {
		// Returning before base.OnEventPressed keeps press handling and animation off while the
		// wheel round runs.
		if(buttonState == MenuButtonState.collectState_ideling || buttonState == MenuButtonState.collectState_spining){ return; }
        base.OnEventPressed();
		animator.SetBool("Pressed", true);
		animator.SetBool("Double", false);
	}
	
    public override void OnEventReleased(bool pointerInsideButtonArea)
    {
		if(buttonState == MenuButtonState.collectState_ideling || buttonState == MenuButtonState.collectState_spining){ return; }
        base.OnEventReleased(pointerInsideButtonArea);
		animator.SetBool("Pressed", false);
		// Restores the Double animation that OnEventPressed turned off, since the button is still
		// offering the double.
		if(buttonState == MenuButtonState.doubleState){ animator.SetBool("Double", true); }
        
        if (pointerInsideButtonArea)
        {
			switch(buttonState){
				case MenuButtonState.menuState:
						EventManager.TriggerEvent(EventsInGame.MainMenuOpenedFromScene); //Show Main Menu
					break;
				case MenuButtonState.doubleState:
						EventManager.TriggerEvent(EventsInGame.StartDoubleGame);
						// Switching to a waiting state at once blocks a second tap from starting
						// the double game twice.
						EnableButtonState(MenuButtonState.collectState_ideling);
						Analytics.CustomEvent("DoubleGame");
					break;
				case MenuButtonState.collectState:
						EventManager.TriggerEvent(EventsInGame.DoubleGameCollected);
						EnableButtonState(MenuButtonState.menuState);
					break;
			}
			
        }
    }
    

    private void PhoneBackButtonPressed()
    {
        // The back key opens the menu only while this button is visible, active and has its
        // collider enabled.
        if (this.gameObject.activeInHierarchy && this.IsActive() && this.gameObject.GetComponent<BoxCollider2D>().enabled)
        {
            EventManager.TriggerEvent(EventsInGame.MainMenuOpenedFromScene); //Show Main Menu
        }
    }
    

	private void spinHasEndded () {
		// A double is offered only after a winning spin that entered no bonus mini-game. Otherwise
		// the button stays in the menuState set by spinHasStarted.
		if(ReelsPayout.getLastSpinWinAmount() > 0 && Singleton<GReelsController>.Instance.mReelsPayout.EnterMiniGameID == BonuesGames.noGame){
			EnableButtonState(MenuButtonState.doubleState);
		}
	}

	private void spinHasStarted () {
		EnableButtonState(MenuButtonState.menuState);
	}
	
	private void EnableButtonState(MenuButtonState state){
		buttonState = state;
		// Returning after the assignment means a state change during level promotion is kept, and
		// PromoteLevelEnded shows it later.
		if(promotingLevel){ return; }
		
		switch(buttonState){
			case MenuButtonState.menuState:
					doubleLabel.SetActive(false);
					collectLabel.SetActive(false);
					menuLabel.SetActive(true);
					animator.SetBool("Double", false);
				break;
			case MenuButtonState.doubleState:
					doubleLabel.SetActive(true);
					menuLabel.SetActive(false);
					collectLabel.SetActive(false);
					// For a last win of 250, the label reads Double on one line and 250 beneath
					// it.
					doubleLabelText.text = "<color=white>Double</color>\n" + ReelsPayout.getLastSpinWinAmount();
					animator.SetBool("Double", true);
				break;
			case MenuButtonState.collectState:
					menuLabel.SetActive(false);
					collectLabel.SetActive(true);
					doubleLabel.SetActive(false);
					collectLabelText.text = "<color=white><size=3.7>Collect</size></color>\n" + Singleton<WheelOfFortunePayout>.Instance.getGambleAmount();
					animator.SetBool("Double", false);
				break;
			case MenuButtonState.collectState_ideling:
					animator.SetBool("Double", false);
					menuLabel.SetActive(false);
					collectLabel.SetActive(true);
					doubleLabel.SetActive(false);
					collectLabelText.text = "<color=white>Wait...</color>";
				break;
			case MenuButtonState.collectState_spining:
					animator.SetBool("Double", false);
					menuLabel.SetActive(false);
					collectLabel.SetActive(true);
					doubleLabel.SetActive(false);
					collectLabelText.text = "<color=white>Spining...</color>";
				break;
			
		}
	}
	
	private void StartSpinWheelOfFortune(){
		EnableButtonState(MenuButtonState.collectState_spining);
	}
	
	private void showMenutButton(){
		EnableButtonState(MenuButtonState.menuState);
	}

	private void showCollectButton () {
		EnableButtonState(MenuButtonState.collectState);
	}
	
	private void PromoteLevelStarted () {
		// Shows the menu label without changing buttonState, so a pending double or collect state
		// survives the promotion.
		animator.SetBool("Double", false);
		promotingLevel = true;
		doubleLabel.SetActive(false);
		collectLabel.SetActive(false);
		menuLabel.SetActive(true);
	}
	
	private void PromoteLevelEnded () {
		promotingLevel = false;
		EnableButtonState(buttonState);
	}
	
	public override void SetButtonActive(bool value){
        base.SetButtonActive(value);
        if (value) {
			// All three labels are tinted, hidden ones included, white when active and an
			// equal-channel grey when inactive. This way the tint is already right when
			// EnableButtonState shows a label.
			menuLabel.GetComponent<TextMeshPro>().color = new Color(1f,1f,1f);
			doubleLabelText.color = new Color(1f,1f,1f);
			collectLabelText.color = new Color(1f,1f,1f);
		}else{
			menuLabel.GetComponent<TextMeshPro>().color = new Color(0.596f, 0.596f, 0.596f);
			doubleLabelText.color = new Color(0.596f, 0.596f, 0.596f);
			collectLabelText.color = new Color(0.596f, 0.596f, 0.596f);
		}
    }
}
