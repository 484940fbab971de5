/*
 * Shows either a lock or level progress on a scene's selection object, depending on the saved
 * flags for the scene in mLockType. On Start it registers for promotion and in-app
 * purchase/restore events. Each of these unlocks the matching scene: it hides the lock and unlock
 * panel, shows progress and the unlocked effects, and clears the saved lock flag.
 * InitializeSceneLock rebuilds the view from saved data on Start and on each later enable.
 * OnDestroy removes the same five listeners that Start added.
 */
using UnityEngine;
using TMPro;

public class SceneLock : MonoBehaviour
{

    public GameObject mLockObj;
    public GameObject mNewSceneUnlockedEffects;
    public GameScenes mLockType;

    public GameObject mProgressObj;
    public GameObject mUnlockPanelObj;
    public TextMeshPro mProgressLabelObj;

    public GameObject[] sceneUnlcokedRibbons;

    private bool startCalled;

    public enum LevelLockIndex
    {
        levelVacationHouseLock,
        levelUnderWaterLock
    }

    void Start()
    {
        // Unity runs OnEnable before Start, so this flag makes the first OnEnable skip
        // initialization. Start performs it itself once the listeners are registered.
        startCalled = true;
        EventManager.StartListening(EventsInGame.PromoteToNextScene, PromoteToNextScene);
        EventManager.StartListening(EventsInGame.InAppScene2Purchased, InAppScene2Purchased);
        EventManager.StartListening(EventsInGame.InAppScene3Purchased, InAppScene3Purchased);

        // Restores are routed to the purchase handlers, so a restored scene unlocks exactly like a
        // bought one.
        EventManager.StartListening(EventsInGame.InAppScene2Restored, InAppScene2Purchased);
        EventManager.StartListening(EventsInGame.InAppScene3Restored, InAppScene3Purchased);

        InitializeSceneLock();
    }

    void OnEnable()
    {
        if (startCalled)
        {
            InitializeSceneLock();
        }
    }

    private void InitializeSceneLock()
    {
        // The locked look is applied first, and the branches below switch to the unlocked look
        // only when saved data says so. This keeps a re-enabled object from carrying over an
        // earlier state.
        if (mLockObj != null)
        {
            mLockObj.SetActive(true);
        }

        if (mUnlockPanelObj != null)
        {
            mUnlockPanelObj.SetActive(true);
        }

        if (mProgressObj != null)
        {
            mProgressObj.SetActive(false);
        }

        enableUnlockedEffects(false);

        UpdateProgressLabel();
        
        // VacationHouse uses LockedScene2/OppenedScene2 and UnderWater uses
        // LockedScene3/OppenedScene3. The effects play only while a scene is unlocked but not yet
        // opened.
        if (mLockType == GameScenes.VacationHouse)
        {
            if (!GameDataManager.persData.LockedScene2)
            {
                mLockObj.SetActive(false);
                mUnlockPanelObj.SetActive(false);
                mProgressObj.SetActive(true);
                //bg animation
                if (!GameDataManager.persData.OppenedScene2)
                {
                    enableUnlockedEffects(true);
                }
            }
        }
        else if (mLockType == GameScenes.UnderWater)
        {
            if (!GameDataManager.persData.LockedScene3)
            {
                mLockObj.SetActive(false);
                mUnlockPanelObj.SetActive(false);
                mProgressObj.SetActive(true);
                //bg animation
                if (!GameDataManager.persData.OppenedScene3)
                {
                    enableUnlockedEffects(true);
                }
            }
        }
        else if (mLockType == GameScenes.BeachLevel)
        {
            // BeachLevel is not checked against any lock flag; it always shows progress and plays
            // the effects until OppenedScene1 is set.
            if (!GameDataManager.persData.OppenedScene1)
            {
                enableUnlockedEffects(true);
            }
            mProgressObj.SetActive(true);
        }      
    }

    private void UpdateProgressLabel()
    {
        // The integer value of mLockType indexes CurrentLevelPerScene. For example, level 7 of max
        // 10 shows "7/10", while level 12 of max 10 shows just "12".
        if (GameDataManager.persData.CurrentLevelPerScene[(int)mLockType] > Singleton<ExperienceManager>.Instance.getMaxLevelPerScene((int)mLockType))
        {
            mProgressLabelObj.text = string.Empty + GameDataManager.persData.CurrentLevelPerScene[(int)mLockType];
        }
        else
        {
            mProgressLabelObj.text = string.Empty + GameDataManager.persData.CurrentLevelPerScene[(int)mLockType] + "/" + Singleton<ExperienceManager>.Instance.getMaxLevelPerScene((int)mLockType);
        }
        
    }

    void OnDestroy()
    {
        // Removes each listener with the same event and handler pair used in Start, including the
        // two restore events that share the purchase handlers.
        EventManager.StopListening(EventsInGame.PromoteToNextScene, PromoteToNextScene);
        EventManager.StopListening(EventsInGame.InAppScene2Purchased, InAppScene2Purchased);
        EventManager.StopListening(EventsInGame.InAppScene3Purchased, InAppScene3Purchased);

        EventManager.StopListening(EventsInGame.InAppScene2Restored, InAppScene2Purchased);
        EventManager.StopListening(EventsInGame.InAppScene3Restored, InAppScene3Purchased);
    }

    private void PromoteToNextScene()
    {
        
        // Every SceneLock receives this event, but only the one whose scene equals
        // ExperienceManager's current scene unlocks. Only VacationHouse and UnderWater have a
        // saved lock flag to clear.
        if (mLockType == Singleton<ExperienceManager>.Instance.CurrentGameScene)
        {
            enableUnlockedEffects(true);

            mLockObj.SetActive(false);
            mUnlockPanelObj.SetActive(false);
            mProgressObj.SetActive(true);

            if (mLockType == GameScenes.VacationHouse)
            {
                GameDataManager.persData.LockedScene2 = false;
            }
            else if (mLockType == GameScenes.UnderWater)
            {
                GameDataManager.persData.LockedScene3 = false;
            }
        }
    }

    /// <summary>
    /// Raised for both a purchase and a restore of the first unlock product; locks for other scenes
    /// ignore it.
    /// </summary>
    private void InAppScene2Purchased()
    {
        if (mLockType == GameScenes.VacationHouse)
        {
            enableUnlockedEffects(true);

            mLockObj.SetActive(false);
            mUnlockPanelObj.SetActive(false);
            mProgressObj.SetActive(true);

            GameDataManager.persData.LockedScene2 = false;
        }
    }

    private void InAppScene3Purchased()
    {
        // Same pattern as the scene 2 handler, for the UnderWater lock and LockedScene3.
        if (mLockType == GameScenes.UnderWater)
        {
            enableUnlockedEffects(true);

            mLockObj.SetActive(false);
            mUnlockPanelObj.SetActive(false);
            mProgressObj.SetActive(true);

            GameDataManager.persData.LockedScene3 = false;
        }
    }

    private void enableUnlockedEffects(bool enable)
    {
        // mNewSceneUnlockedEffects is used without a null check, so it needs to be assigned. Every
        // ribbon in sceneUnlcokedRibbons is toggled along with it.
        mNewSceneUnlockedEffects.SetActive(enable);
        
        foreach (GameObject itemObj in sceneUnlcokedRibbons)
        {
            itemObj.SetActive(enable);
        }
        
    }

}
