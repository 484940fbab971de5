/*
 * Switches the app between the main menu, the reel scene, a bonus game and a double game in
 * response to EventManager events. Each load handler stores the target screen in screenTransition
 * and sets the Animator's integer "state". ActivateObjects then shows or hides objects, swaps the
 * looping music and raises events according to that stored target, and finally resets "state" to
 * 0. The sound handlers for settings, focus and the wheel and double game also read
 * screenTransition to decide which loop to resume.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;

public class GameSceneTransitions : Singleton<GameSceneTransitions> {

	/// <summary>
	/// The screen being opened or currently shown. ActivateObjects, SoundSettingsChanged and
	/// FocusOnApp each branch on it.
	/// </summary>
	public enum Transitions {
		OpenMainMenu,
        OpenGameScene,
		OpenGameSceneAfterBonus,
        OpenBonusGame,
		OpenDoubleGame
	};
	//manage ingame objects
	public GameObject mainMenuObject;
    public GameObject bonusGameObject;
    public GameObject bonusGamePrefab;
    public GameObject doubleGameObject;
    public GameObject doubleGamePrefab;
    /// <summary>
    /// Defaults to OpenMainMenu, the first enum value, so the menu music rules apply before any
    /// event arrives.
    /// </summary>
    private Transitions screenTransition;
    /// <summary>
    /// Holds the first object tagged "GameScene". OppenMenu and the bonus branch of ActivateObjects
    /// look it up again before hiding it.
    /// </summary>
    private GameObject gameScene;

	public AudioSource SoundMainMenuLoop;
	public AudioSource SoundSceneLoop;
	private Animator animator;

	/// <summary>
	/// Every subscription here has a matching StopListening in OnDisable. Keep the two lists paired
	/// so no handler stays registered on a disabled object.
	/// </summary>
	void OnEnable(){
		EventManager.StartListening (EventsInGame.SceneLoadingFinished, OppenScene);
		EventManager.StartListening (EventsInGame.SceneFastLoadingFinished, OppenSceneFast);
		EventManager.StartListening (EventsInGame.SceneFastLoadingFinishedAfterBonusGame, OppenSceneFastAfterBonus);
        EventManager.StartListening (EventsInGame.BonusGameFastLoadingFinished, BonusGameFastLoadingFinished);
        EventManager.StartListening (EventsInGame.DoubleGameLoadingFinished, DoubleGameLoadingFinished);
		EventManager.StartListening (EventsInGame.BonusGameLoaded, OppenBonusGame);
		EventManager.StartListening (EventsInGame.SceneGameLoadedAfterBonusGame, OpenGameSceneAfterBonus);
		EventManager.StartListening (EventsInGame.MainMenuOpenedFromScene, OppenMenu);
		EventManager.StartListening (EventsInGame.StartFadeInTransition, StartFadeInTransition);
		EventManager.StartListening (EventsInGame.SoundSettingsChanged, SoundSettingsChanged);

		EventManager.StartListening (EventsInGame.FocusOnApp, FocusOnApp);
		EventManager.StartListening (EventsInGame.FocusOffApp, FocusOffApp);

        // Starting the wheel of fortune stops the scene loop, and any of the three double game
        // endings restarts it.
        EventManager.StartListening (EventsInGame.StartSpinWheelOfFortune, StopGameLoop);
        EventManager.StartListening (EventsInGame.DoubleGameEndedYouLost, PlayGameLoop);
        EventManager.StartListening (EventsInGame.DoubleGameEndedYouWon, PlayGameLoop);
        EventManager.StartListening (EventsInGame.DoubleGameCollected, PlayGameLoop);

    }

	void OnDisable(){
		EventManager.StopListening (EventsInGame.SceneLoadingFinished, OppenScene);
		EventManager.StopListening (EventsInGame.SceneFastLoadingFinished, OppenSceneFast);
		EventManager.StopListening (EventsInGame.SceneFastLoadingFinishedAfterBonusGame, OppenSceneFastAfterBonus);
        EventManager.StopListening (EventsInGame.BonusGameFastLoadingFinished, BonusGameFastLoadingFinished);
        EventManager.StopListening (EventsInGame.DoubleGameLoadingFinished, DoubleGameLoadingFinished);
		EventManager.StopListening (EventsInGame.BonusGameLoaded, OppenBonusGame);
		EventManager.StopListening (EventsInGame.SceneGameLoadedAfterBonusGame, OpenGameSceneAfterBonus);
		EventManager.StopListening (EventsInGame.MainMenuOpenedFromScene, OppenMenu);
		EventManager.StopListening (EventsInGame.StartFadeInTransition, StartFadeInTransition);
		EventManager.StopListening (EventsInGame.SoundSettingsChanged, SoundSettingsChanged);

		EventManager.StopListening (EventsInGame.FocusOnApp, FocusOnApp);
		EventManager.StopListening (EventsInGame.FocusOffApp, FocusOffApp);

        EventManager.StopListening (EventsInGame.StartSpinWheelOfFortune, StopGameLoop);
        EventManager.StopListening (EventsInGame.DoubleGameEndedYouLost, PlayGameLoop);
        EventManager.StopListening (EventsInGame.DoubleGameEndedYouWon, PlayGameLoop);
        EventManager.StopListening (EventsInGame.DoubleGameCollected, PlayGameLoop);

    }

    void Start(){
		// Keeps the device screen from dimming while the app runs.
		Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
		EventManager.TriggerEvent (EventsInGame.MainMenuOpened);
        // Hides the reel scene so that the menu is what shows at launch.
        gameScene = GameObject.FindGameObjectsWithTag("GameScene")[0];
        if (gameScene != null) {
            gameScene.SetActive(false);
        }
        // Invoke finds the method by its name string, so renaming PlaySoundMainMenuLoop silently
        // stops the menu music from starting after the 1 second delay.
        Invoke ("PlaySoundMainMenuLoop", 1f);
		animator = gameObject.GetComponent<Animator>();
    }

	/// <summary>
	/// Reapplies the mute setting to the loop for the current screen, because both Play methods
	/// check SoundManager.MUTE. The bonus and double game screens leave both loops untouched.
	/// </summary>
	public void SoundSettingsChanged(){
		switch (screenTransition){
			case Transitions.OpenGameSceneAfterBonus:
				PlaySoundSceneLoop ();
				break;
			case Transitions.OpenGameScene:
				PlaySoundSceneLoop ();
				break;
			case Transitions.OpenMainMenu:
				PlaySoundMainMenuLoop ();
				break;
			case Transitions.OpenBonusGame:
				break;
		}
	}

	/// <summary>
	/// Values written to "state" in this class: 1 from the fade-in handlers, 2 from the normal
	/// opens, 4 from the fast opens, and 0 from ActivateObjects.
	/// </summary>
	void OppenScene(){
		screenTransition = Transitions.OpenGameScene;
		animator.SetInteger ("state", 2);
	}
	void setState2(){
		animator.SetInteger ("state", 2);
	}

	void OpenGameSceneAfterBonus(){
		screenTransition = Transitions.OpenGameSceneAfterBonus;
		animator.SetInteger ("state", 2);
	}

	//open scene fast, mess a little animations 
	void OppenSceneFast(){
		screenTransition = Transitions.OpenGameScene;
		// Sets 4 at once only when animator layer 0 is in the state named "Empty". Otherwise
		// setState4 sets it 0.6 s later, through a name-based Invoke.
		if (animator.GetCurrentAnimatorStateInfo (0).IsName ("Empty")) {
			animator.SetInteger ("state", 4);
		} else {
			Invoke ("setState4",0.6f);
		}

	}

	//open scene fast, mess a little animations 
	void OppenSceneFastAfterBonus(){
		screenTransition = Transitions.OpenGameSceneAfterBonus;
		if (animator.GetCurrentAnimatorStateInfo (0).IsName ("Empty")) {
			animator.SetInteger ("state", 4);
		} else {
			Invoke ("setState4",0.6f);
		}

	}
	void setState4(){
		animator.SetInteger ("state", 4);
	}

    /// <summary>
    /// Unlike the other fast opens, this sets 4 without checking for the "Empty" state.
    /// </summary>
    void BonusGameFastLoadingFinished() {
        screenTransition = Transitions.OpenBonusGame;
        animator.SetInteger("state", 4);
    }

    /// <summary>
    /// No animation step here: ActivateObjects runs at once, hides the menu, spawns the double game
    /// prefab one frame later and resets "state" to 0.
    /// </summary>
    void DoubleGameLoadingFinished() {
        screenTransition = Transitions.OpenDoubleGame;
        ActivateObjects();
    }

	void StartFadeInTransition(){
		animator.SetInteger ("state", 1);
	}
	void setState1(){
		animator.SetInteger ("state", 1);
	}

//openning scene with delay
	void OppenMenu(){
		screenTransition = Transitions.OpenMainMenu;
		// Refreshes gameScene so that ActivateObjects hides the current tagged object when the
		// menu opens.
		gameScene = GameObject.FindGameObjectsWithTag("GameScene")[0];
		if (animator.GetCurrentAnimatorStateInfo (0).IsName ("Empty")) {
			animator.SetInteger ("state", 4);
		} else {
			Invoke ("setState4",0.6f);
		}
	}

	void OppenBonusGame(){
		screenTransition = Transitions.OpenBonusGame;
		animator.SetInteger ("state", 2);
	}


	void MainMenuClosed(){
		gameObject.GetComponent<Animator> ().SetInteger ("state",2);
	}

	/// <summary>
	/// Needs screenTransition to have been set by a handler first. Example: after
	/// OppenSceneFastAfterBonus it is OpenGameSceneAfterBonus, so the menu is hidden, the bonus
	/// instance destroyed, the scene shown, the menu loop swapped for the scene loop,
	/// MainMenuClosed raised and an interstitial ad shown.
	/// </summary>
	public void ActivateObjects(){
		switch (screenTransition){
		case Transitions.OpenMainMenu:
			mainMenuObject.SetActive (true);
			if (gameScene != null) {
				gameScene.SetActive(false);
			}
			SoundSceneLoop.Stop ();
			PlaySoundMainMenuLoop ();
			EventManager.TriggerEvent (EventsInGame.MainMenuOpened);
			break;
		case Transitions.OpenGameScene:
			mainMenuObject.SetActive (false);
			// After Destroy, Unity's overloaded == makes this field compare equal to null, so
			// later passes skip it.
			if (bonusGameObject != null) {
				bonusGameObject.SetActive(false);
				Destroy(bonusGameObject);
			}
			if (gameScene != null) {
				gameScene.SetActive (true);
			}
			SoundMainMenuLoop.Stop ();
			PlaySoundSceneLoop ();
			EventManager.TriggerEvent (EventsInGame.MainMenuClosed);
			break;
		case Transitions.OpenGameSceneAfterBonus:
			mainMenuObject.SetActive (false);
			if (bonusGameObject != null) {
				bonusGameObject.SetActive(false);
				Destroy(bonusGameObject);
			}
			if (gameScene != null) {
				gameScene.SetActive (true);
			}
			SoundMainMenuLoop.Stop ();
			PlaySoundSceneLoop ();
			EventManager.TriggerEvent (EventsInGame.MainMenuClosed);


			//add interstitial ad
			Singleton<AdmobInterstitial>.Instance.ShowInterstitialAd();

			break;
		case Transitions.OpenBonusGame:
			mainMenuObject.SetActive (false);
			// Looks the scene up again before hiding it, stops both loops and spawns the bonus
			// prefab one frame later.
			gameScene = GameObject.FindGameObjectsWithTag("GameScene")[0];
			gameScene.SetActive(false);
			SoundMainMenuLoop.Stop();
			SoundSceneLoop.Stop();
			StartCoroutine("instatiateBGPrefab");
			break;
		case Transitions.OpenDoubleGame:
			mainMenuObject.SetActive (false);
			StartCoroutine("instatiateDGPrefab");
			break;
		}
		// Runs after whichever branch matched, returning "state" to 0.
		gameObject.GetComponent<Animator> ().SetInteger ("state", 0);
	}


	/// <summary>
	/// The isPlaying check keeps repeated calls from restarting the menu loop. When muted, the loop
	/// is stopped instead.
	/// </summary>
	void PlaySoundMainMenuLoop(){
		if (!SoundManager.MUTE){
			if (!SoundMainMenuLoop.isPlaying) {
				SoundMainMenuLoop.Play ();
			}
		} else{
			SoundMainMenuLoop.Stop ();
		}
	}
	/// <summary>
	/// Reloads the clip from GReelsController on each call, so the scene loop follows the current
	/// reels. Play restarts it from the beginning.
	/// </summary>
	void PlaySoundSceneLoop(){
		SoundSceneLoop.clip = GReelsController.Instance.SoundSceneLoopClip;
		if (!SoundManager.MUTE){
			SoundSceneLoop.Play();
		} else{
			SoundSceneLoop.Stop ();
		}
	}

	/// <summary>
	/// Pauses both loops. FocusOnApp resumes only the loop for the current screen, so the bonus and
	/// double game screens come back silent.
	/// </summary>
	void FocusOffApp(){
		SoundMainMenuLoop.Pause ();
		SoundSceneLoop.Pause ();
	}
	/// <summary>
	/// UnPause resumes a paused loop. The following isPlaying check also starts a loop that was
	/// stopped or never started.
	/// </summary>
	void FocusOnApp(){
		switch (screenTransition) {
		case Transitions.OpenGameSceneAfterBonus:
			if (!SoundManager.MUTE) {
				SoundSceneLoop.UnPause ();
				if (!SoundSceneLoop.isPlaying) {
					SoundSceneLoop.Play ();
				}
			}
			break;
		case Transitions.OpenGameScene:
			if (!SoundManager.MUTE) {
				SoundSceneLoop.UnPause ();
				if (!SoundSceneLoop.isPlaying) {
					SoundSceneLoop.Play ();
				}
			}
			break;
		case Transitions.OpenMainMenu:
			if (!SoundManager.MUTE) {
				SoundMainMenuLoop.UnPause ();
				if (!SoundMainMenuLoop.isPlaying) {
					SoundMainMenuLoop.Play ();
				}
			}
			break;

		}
	}

	//created to dinamically instatiate prefab of bonusgame after opening scene
	IEnumerator instatiateBGPrefab() {
		yield return null;    // delay
		// Keeps the instance so that ActivateObjects can destroy it when returning to the reels.
		bonusGameObject = Instantiate(bonusGamePrefab);

	}

	IEnumerator instatiateDGPrefab() {
		yield return null;    // delay
		doubleGameObject = Instantiate(doubleGamePrefab);

	}

    /// <summary>
    /// Stops the loop only when sound is not muted.
    /// </summary>
    void StopGameLoop() {
        if (!SoundManager.MUTE) {
            SoundSceneLoop.Stop();
        }
    }

    /// <summary>
    /// Resetting the target makes the later focus and sound settings handlers resume the scene
    /// loop.
    /// </summary>
    void PlayGameLoop() {
        // The double game has ended, so the reels are the screen again.
        screenTransition = Transitions.OpenGameScene;
        if (!SoundManager.MUTE) {
            SoundSceneLoop.Play();
        }
    }
}
