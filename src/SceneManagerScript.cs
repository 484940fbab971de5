/*
 * Maps GameScenes values to Unity scene names, loads game scenes asynchronously, and switches into
 * and out of the bonus and double games. ChangeScene updates ExperienceManager's current and menu
 * scenes and sends an analytics event. It then either starts a fade plus AsynchronousLoad, or, for
 * the active scene or a bonus/double game, only raises a "loading finished" event. Bonus and
 * double games are entered after a delay that their triggering events start. Leaving the bonus
 * game restores the scene remembered in sceneBeforeBonusgame and raises an event, without loading
 * a scene here.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;
using System.Collections.Generic;

using UnityEngine.Analytics;

public class SceneManagerScript : Singleton<SceneManagerScript>
{
    /// <summary>
    /// Static Unity scene name of the last scene requested through ChangeScene or restored by
    /// closeBonusGame. Start sets it to the beach scene.
    /// </summary>
    public static string mCurrentScene;

    /// <summary>
    /// Menu-chosen scene recorded when the bonus or double game was requested; closeBonusGame uses
    /// it to decide where to return.
    /// </summary>
    private GameScenes sceneBeforeBonusgame;
    /// <summary>
    /// Last scene passed to AsynchronousLoad, so the next load can tell whether it follows the
    /// bonus game.
    /// </summary>
    private GameScenes previouslyLoadedGameScene;

    void Start()
    {
        mCurrentScene = "Sandy_beach_travel_1";
    }

    void OnEnable()
    {
        // Registered while enabled and removed in OnDisable with the same handlers, so a disabled
        // object receives none of these events.
        EventManager.StartListening(EventsInGame.TriggerBonusGame, TriggerBonusGame);
        EventManager.StartListening(EventsInGame.StartDoubleGame, StartDoubleGame);
        EventManager.StartListening(EventsInGame.BonusGameEnded, CloseBonusGame);

        EventManager.StartListening(EventsInGame.BonusGameEndedBigWinWon, BonusGameEndedBigWinWon);
    }

    void OnDisable()
    {
        EventManager.StopListening(EventsInGame.TriggerBonusGame, TriggerBonusGame);
        EventManager.StopListening(EventsInGame.StartDoubleGame, StartDoubleGame);
        EventManager.StopListening(EventsInGame.BonusGameEnded, CloseBonusGame);

        EventManager.StopListening(EventsInGame.BonusGameEndedBigWinWon, BonusGameEndedBigWinWon);
    }

    public override void Awake()
    {
        // The base singleton setup runs first; the frame-rate cap is then set once for the
        // application.
        base.Awake();

        Application.targetFrameRate = 60;
    }

    //use this to load a certain scene
    public void ChangeScene(GameScenes scene)
    {
        string sceneName = string.Empty;

        //define scene to be open
        switch (scene)
        {
            // Each of the three game scenes sets both the current and the chosen-from-menu scene,
            // so a later bonus or double game records where to return.
            case GameScenes.BeachLevel:
                sceneName = "Sandy_beach_travel_1";
                Singleton<ExperienceManager>.Instance.CurrentGameScene = GameScenes.BeachLevel;
                Singleton<ExperienceManager>.Instance.ChosenFromMenuScene = GameScenes.BeachLevel;
                break;

            case GameScenes.VacationHouse:
                sceneName = "Sandy_beach_travel_2";
                Singleton<ExperienceManager>.Instance.CurrentGameScene = GameScenes.VacationHouse;
                Singleton<ExperienceManager>.Instance.ChosenFromMenuScene = GameScenes.VacationHouse;
                break;

            case GameScenes.UnderWater:
                sceneName = "Sandy_beach_travel_3";
                Singleton<ExperienceManager>.Instance.CurrentGameScene = GameScenes.UnderWater;
                Singleton<ExperienceManager>.Instance.ChosenFromMenuScene = GameScenes.UnderWater;
                break;
            // Bonus and double games leave ExperienceManager's scenes unchanged and only store the
            // menu scene. A value not listed here leaves sceneName empty.
            case GameScenes.BonusGame:
                sceneBeforeBonusgame = Singleton<ExperienceManager>.Instance.ChosenFromMenuScene;
                sceneName = "BonusGame";
                break;

            case GameScenes.DoubleGame:
                sceneBeforeBonusgame = Singleton<ExperienceManager>.Instance.ChosenFromMenuScene;
                sceneName = "DoubleGame";
                break;
        }

        // The analytics event is sent on every call, fast switches and bonus/double games
        // included. It carries the target scene name and two values read from ExperienceManager.
        string eventName = "sceneLoaded";

        // Define your events paramaters in a dictionary.
        Dictionary<string, object> eventParams = new Dictionary<string, object>();

        eventParams.Add("sceneName", sceneName);
        eventParams.Add("currentLevelPerScene", Singleton<ExperienceManager>.Instance.GetCurentLevelPerScene());
        eventParams.Add("currentExperienceLevelPerScene", Singleton<ExperienceManager>.Instance.GetCurentExperienceProcent());

        // Call the custom event using the Analytics class.
        AnalyticsResult analyticsResult = Analytics.CustomEvent(eventName, eventParams);

        // Only a change to a different game scene goes through the asynchronous load. Re-selecting
        // the active scene, or opening the bonus or double game, only raises an event. For
        // example, choosing VacationHouse while "Sandy_beach_travel_2" is active raises
        // SceneFastLoadingFinished.
        if (sceneName != SceneManager.GetActiveScene().name && sceneName != "BonusGame" && sceneName != "DoubleGame")
        {
            EventManager.TriggerEvent(EventsInGame.StartFadeInTransition);
            StartCoroutine(AsynchronousLoad(sceneName, scene));
        }
        else
        {
            if (sceneName == "BonusGame")
            {
                EventManager.TriggerEvent(EventsInGame.BonusGameFastLoadingFinished);
            }
            else if (sceneName == "DoubleGame")
            {
                EventManager.TriggerEvent(EventsInGame.DoubleGameLoadingFinished);
            }
            else
            {
                EventManager.TriggerEvent(EventsInGame.SceneFastLoadingFinished);
            }
        }
        // Set on both paths, so it holds "BonusGame" or "DoubleGame" while those are open.
        mCurrentScene = sceneName;
    }

    IEnumerator AsynchronousLoad(string scene, GameScenes newScene)
    {
        // Loading begins one frame after ChangeScene raised the fade-in event.
        yield return null;

        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        // With activation held back, Unity stops the reported progress at 0.9 until
        // allowSceneActivation is set. That is the value the loop waits for.
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            // Check if the load has finished
            if (ao.progress == 0.9f)
            {
                // The banner swap happens once loading reaches 0.9, before the new scene is
                // activated.
                Singleton<AdmobScript>.Instance.RemoveMenuBanner();
                Singleton<AdmobGame>.Instance.ShowGameBanner();

                yield return new WaitForSeconds(0.25f);

                // Loading the bonus game raises BonusGameLoaded, and the first load after it
                // raises SceneGameLoadedAfterBonusGame; both get another quarter second before
                // activation. Any other load raises SceneLoadingFinished.
                if (newScene == GameScenes.BonusGame)
                {

                    EventManager.TriggerEvent(EventsInGame.BonusGameLoaded);
                    yield return new WaitForSeconds(0.25f);
                }
                else if (previouslyLoadedGameScene == GameScenes.BonusGame)
                {
                    EventManager.TriggerEvent(EventsInGame.SceneGameLoadedAfterBonusGame);
                    yield return new WaitForSeconds(0.25f);
                }
                else
                {
                    EventManager.TriggerEvent(EventsInGame.SceneLoadingFinished);
                }
                
                ao.allowSceneActivation = true;

                // Stored so the following call can take the after-bonus-game branch above.
                previouslyLoadedGameScene = newScene;
            }
            yield return null;

        }
    }

    private void TriggerBonusGame()
    {
        StartCoroutine("triggerBonusGame");
    }

    private IEnumerator triggerBonusGame()
    {
        // The bonus game opens only after the wait time reported by GReelsController's win-symbol
        // animations.
        yield return new WaitForSeconds(Singleton<GReelsController>.Instance.mWinSymbolsAnimations.getStartBonusGameWaitTime());
        ChangeScene(GameScenes.BonusGame);
    }

    private void StartDoubleGame()
    {
        StartCoroutine("triggerDoubleGame");
    }

    private IEnumerator triggerDoubleGame()
    {
        // A fixed one-second delay before switching to the double game.
        yield return new WaitForSeconds(1.0f);
        ChangeScene(GameScenes.DoubleGame);
    }

    private void CloseBonusGame()
    {
        Invoke("closeBonusGame", 4f);
    }

    private void BonusGameEndedBigWinWon()
    {
        Invoke("closeBonusGame", 6f);
    }

    private void closeBonusGame()
    {
        // Restores ExperienceManager's scenes and mCurrentScene from the scene recorded on entry,
        // without loading anything. A recorded BonusGame is replaced by the menu scene; any other
        // unlisted value changes nothing, and the event below is still raised.
        switch (sceneBeforeBonusgame)
        {
            case GameScenes.BeachLevel:
                Singleton<ExperienceManager>.Instance.CurrentGameScene = GameScenes.BeachLevel;
                Singleton<ExperienceManager>.Instance.ChosenFromMenuScene = GameScenes.BeachLevel;

                mCurrentScene = "Sandy_beach_travel_1";
                break;
            case GameScenes.VacationHouse:
                Singleton<ExperienceManager>.Instance.CurrentGameScene = GameScenes.VacationHouse;
                Singleton<ExperienceManager>.Instance.ChosenFromMenuScene = GameScenes.VacationHouse;

                mCurrentScene = "Sandy_beach_travel_2";
                break;
            case GameScenes.UnderWater:
                Singleton<ExperienceManager>.Instance.CurrentGameScene = GameScenes.UnderWater;
                Singleton<ExperienceManager>.Instance.ChosenFromMenuScene = GameScenes.UnderWater;

                mCurrentScene = "Sandy_beach_travel_3";
                break;
            case GameScenes.BonusGame:
                sceneBeforeBonusgame = Singleton<ExperienceManager>.Instance.ChosenFromMenuScene;
                break;
        }

        EventManager.TriggerEvent(EventsInGame.SceneFastLoadingFinishedAfterBonusGame);           
    }
}
