/*
 * Keeps the reel symbol IDs captured when a bonus game is triggered, plus a flag saying they are
 * current. A regular or fast scene-load-finished event clears the flag, so readers should check
 * IsDataValid before using gameSymbolsIDs.
 */
using UnityEngine;

using GamesClasses;

public class SceneSavedDataBeforeBG : Singleton<SceneSavedDataBeforeBG>
{
    public SymbolID[][] gameSymbolsIDs;

    private bool isDataValid = false;
    public bool IsDataValid
    {
        get
        {
            return isDataValid;
        }
    }

    void OnEnable()
    {
        EventManager.StartListening(EventsInGame.SceneLoadingFinished, SceneLoadingFinished);
        EventManager.StartListening(EventsInGame.SceneFastLoadingFinished, SceneLoadingFinished);
        EventManager.StartListening(EventsInGame.TriggerBonusGame, TriggerBonusGame);
    }

    void OnDisable()
    {
        EventManager.StopListening(EventsInGame.SceneLoadingFinished, SceneLoadingFinished);
        EventManager.StopListening(EventsInGame.SceneFastLoadingFinished, SceneLoadingFinished);
        EventManager.StopListening(EventsInGame.TriggerBonusGame, TriggerBonusGame);
    }

    private void SceneLoadingFinished()
    {
        // Returning from the bonus game raises SceneFastLoadingFinishedAfterBonusGame, which is
        // not handled here, so the data stays valid until a later load.
        isDataValid = false;
    }

    private void TriggerBonusGame()
    {
        // Read from GReelsController's reel payout at the moment the bonus game is triggered.
        gameSymbolsIDs = Singleton<GReelsController>.Instance.mReelsPayout.gameSymbolsID;
        isDataValid = true;
    }
}
