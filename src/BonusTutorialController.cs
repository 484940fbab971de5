/*
 * Walks a first-time player through the bonus game as a step machine. EventManager callbacks and
 * taps on this object's own collider move the static tutorialStage from Welcome through
 * DicesTrown, MultiplierCollected and PlantBombs to ThatsIt. Each step shows one panel and decides
 * which game buttons respond. The collider is switched on when a step waits for a tap to dismiss
 * its panel, and off when the step waits for a game action. Other buttons read the static
 * IsTutorialOn flag and stay off while it is set. If saved data says the tutorial was already
 * shown, the object destroys itself in Start; otherwise it destroys itself once collect animations
 * finish in the ThatsIt stage.
 */
using UnityEngine;

public class BonusTutorialController : GButton {

	public GameButtonSetsBG gameButtonSetsBG;
	public GameObject WelcomePannel;
	public GameObject DicesTrownPannel;
	public GameObject MultiplierCollectedPannel;
	public GameObject PlantBombsPannel;
	public GameObject ThatsItPannel;

	/// <summary>
	/// Static, so other classes can check it through IsTutorialOn without holding a reference; it
	/// stays false when the tutorial is skipped.
	/// </summary>
	private static bool isTutorialOn = false;

	public enum TutorialSteps :int {Welcome = 0,DicesTrown = 1,MultiplierCollected = 2, PlantBombs = 3,ThatsIt = 4};
	/// <summary>
	/// Static, so it is shared across instances and keeps its value between scenes;
	/// ShowWelcomeToTheBonusGame resets it to Welcome when the tutorial starts.
	/// </summary>
	public static TutorialSteps tutorialStage;

	public PowerUpButtonBomb mBombButton;
	public BuyPowerUpsButton mBuyPowerUpsButton;
	public RollTheDiceButton mRollTheDiceButton;
	public PowerUpHealth mPowerUpHealth;

	/// <summary>
	/// Catches the tap that dismisses a panel. It is enabled only at DicesTrown,
	/// MultiplierCollected and ThatsIt, and disabled while the player must throw dice or place a
	/// bomb.
	/// </summary>
	private BoxCollider2D boxColider;

	public static bool IsTutorialOn
	{
	   get {
	   return isTutorialOn;
    	}
	}

	// Use this for initialization
	void Start () {

		// The subscriptions are made even when Destroy runs below; OnDestroy removes them so the
		// manager stops calling into the destroyed object.
		EventManager.StartListening (EventsInGame.TutorialActionCompleted, TutorialActionCompleted);
		EventManager.StartListening(EventsInGame.DiceTrown, DiceTrown);
		EventManager.StartListening(EventsInGame.FirstMultiplierCollected, FirstMultiplierCollected);
		EventManager.StartListening(EventsInGame.BombPlaced, BombPlaced);
		EventManager.StartListening(EventsInGame.CollectAnimationsFinihed, CollectAnimationsFinihed);

		boxColider = GetComponent<BoxCollider2D>();

		boxColider.enabled = false;
		DissableAllPanels();

		if (!Singleton<GameDataManager>.Instance.HasBonusSceneTutorialBeenShown())
		{
			ShowWelcomeToTheBonusGame();

			isTutorialOn = true;
			UnityEngine.Analytics.Analytics.CustomEvent("BonusGameStarted_TutorialOn");
		}
		else
		{
			isTutorialOn = false;
			UnityEngine.Analytics.Analytics.CustomEvent("BonusGameStarted_TutorialOff");

			Destroy (gameObject);
		}
	}



	void OnDestroy()
	{
		EventManager.StopListening (EventsInGame.TutorialActionCompleted, TutorialActionCompleted);
		EventManager.StopListening(EventsInGame.DiceTrown, DiceTrown);
		EventManager.StopListening(EventsInGame.FirstMultiplierCollected, FirstMultiplierCollected);
		EventManager.StopListening(EventsInGame.BombPlaced, BombPlaced);
		EventManager.StopListening(EventsInGame.CollectAnimationsFinihed, CollectAnimationsFinihed);

	}

	void DissableAllPanels()
	{
		WelcomePannel.SetActive(false);
		DicesTrownPannel.SetActive(false);
		MultiplierCollectedPannel.SetActive(false);
		PlantBombsPannel.SetActive(false);
		ThatsItPannel.SetActive(false);
	}

	/// <summary>
	/// The tap's effect depends on the stage. In DicesTrown it resumes the scene and hides
	/// everything, but the stage stays put until the FirstMultiplierCollected event. In
	/// MultiplierCollected it advances to PlantBombs. In ThatsIt it stores the shown flag and
	/// resumes.
	/// </summary>
	public override void OnEventReleased(bool pointerInsideButtonArea)
	{
		base.OnEventReleased(pointerInsideButtonArea);

		if (tutorialStage == TutorialSteps.DicesTrown)
		{
			Singleton<BonusSceneController>.Instance.ResumeAfterDiceTrow();

			TutorialActionCompleted();



		}
		else if (tutorialStage == TutorialSteps.MultiplierCollected) 
		{

			// Must come before ShowPlantBombsPannel, because TutorialActionCompleted hides every
			// panel and would hide the new one.
			TutorialActionCompleted();
			ShowPlantBombsPannel();

		}
		else if (tutorialStage == TutorialSteps.ThatsIt)
		{
			// After this is saved, the next Start takes the destroy branch.
			Singleton<GameDataManager>.Instance.SetBonusSceneTutorialShown();
			Singleton<BonusSceneController>.Instance.ResumeAfterDiceTrow();

			ThatsItPannel.SetActive(false);
		}
	}


	/// <summary>
	/// Acts only in ThatsIt. It clears the flag before restoring the main button set and the buy
	/// and bomb buttons that ShowWelcomeToTheBonusGame turned off.
	/// </summary>
	void CollectAnimationsFinihed()
	{
		if (tutorialStage == TutorialSteps.ThatsIt) 
		{
			isTutorialOn = false;

			gameButtonSetsBG.SetButtonSet(true, GameButtonSetsBG.ButtonSets.buttonSet_MainScreen);
			
			mBuyPowerUpsButton.SetButtonActive(true);
			mBombButton.SetButtonActive(true);

			Destroy(gameObject);
		}
	}

	void ShowWelcomeToTheBonusGame()
	{
		tutorialStage = TutorialSteps.Welcome;

		gameButtonSetsBG.EnableMermaidButton();
		WelcomePannel.SetActive(true);

		mBuyPowerUpsButton.SetButtonActive(false);
		mBombButton.SetButtonActive(false);
	}

	/// <summary>
	/// Also registered for the TutorialActionCompleted event; it hides the collider and panels but
	/// leaves tutorialStage unchanged.
	/// </summary>
	void TutorialActionCompleted()
	{
		boxColider.enabled = false;
		DissableAllPanels();
	}

	//show Went Thrhough Dices
	void DiceTrown()
	{	

		// Only two throws matter: the first (Welcome) and the one after a bomb is planted
		// (PlantBombs); every other stage ignores the event.
		if (tutorialStage == TutorialSteps.Welcome)
		{
			tutorialStage = TutorialSteps.DicesTrown;
			boxColider.enabled = true;

			gameButtonSetsBG.DisableAllButtonSets();

			DicesTrownPannel.SetActive(true);

		}
		else if (tutorialStage == TutorialSteps.PlantBombs)
		{
			boxColider.enabled = true;

			// show that it is completed
			ThatsItPannel.SetActive(true);
			tutorialStage = TutorialSteps.ThatsIt;	
		}

	}

	//show step 3
	void FirstMultiplierCollected()
	{
		// Sets the stage whatever the current stage is.
		tutorialStage = TutorialSteps.MultiplierCollected;
		boxColider.enabled = true;

		gameButtonSetsBG.DisableAllButtonSets();

		MultiplierCollectedPannel.SetActive(true);

		Singleton<BonusSceneController>.Instance.BombPowerUpDisabled();
	} 

	//show step 4
	void ShowPlantBombsPannel()
	{
		tutorialStage = TutorialSteps.PlantBombs;
		// Off because this step waits for a bomb to be placed, not for a tap.
		boxColider.enabled = false;

		// if the player clicked the item he cannot cancel placing a bomb
		gameButtonSetsBG.DisableAllButtonSets();

		PlantBombsPannel.SetActive(true);

		Singleton<BonusSceneController>.Instance.BombPowerUpEnabed();

		mBombButton.SetButtonActive(true);
	} 


	void BombPlaced()
	{
		if (tutorialStage == TutorialSteps.PlantBombs)
		{
			boxColider.enabled = false;
			DissableAllPanels();

			// Lets the player roll again, so the next DiceTrown moves PlantBombs to ThatsIt.
			mRollTheDiceButton.EnableCanPressRollForDemo();
			gameButtonSetsBG.EnableMermaidButton();

		}
	}
}
