/*
 * Main-menu button that enters one of three game scenes. For levels 2 and 3, its enabled state
 * follows the lock flags in GameDataManager.persData. Start reads those flags once, then
 * subscribes to scene-promotion and in-app purchase or restore events, and each handler can only
 * switch the matching button on. A release inside the button first broadcasts DissableMenuButtons,
 * then asks SceneManagerScript for the scene tied to mType and records in persData that the scene
 * was opened.
 */
using UnityEngine;

public class LevelButtonMainMenu : GButton {
	/// <summary>
	/// PromoteToNextScene casts this value and CurrentGameScene to int, so the button activates
	/// only when the two integer values are equal.
	/// </summary>
	public LevelBtnTypes mType;
	
	private void Awake(){
	}
	
	public override void Start () {
		base.Start();
        SetCurrentState();
        EventManager.StartListening(EventsInGame.PromoteToNextScene, PromoteToNextScene);
		EventManager.StartListening(EventsInGame.InAppScene2Purchased, InAppScene2Purchased);
		EventManager.StartListening(EventsInGame.InAppScene3Purchased, InAppScene3Purchased);
		// Restore events reuse the purchase handlers, so a restored purchase unlocks the button
		// the same way a new one does.
		EventManager.StartListening(EventsInGame.InAppScene2Restored, InAppScene2Purchased);
		EventManager.StartListening(EventsInGame.InAppScene3Restored, InAppScene3Purchased);
	}

    private void OnDestroy()
    {
        EventManager.StopListening(EventsInGame.PromoteToNextScene, PromoteToNextScene);
		EventManager.StopListening(EventsInGame.InAppScene2Purchased, InAppScene2Purchased);
		EventManager.StopListening(EventsInGame.InAppScene3Purchased, InAppScene3Purchased);
		EventManager.StopListening(EventsInGame.InAppScene2Restored, InAppScene2Purchased);
		EventManager.StopListening(EventsInGame.InAppScene3Restored, InAppScene3Purchased);
	}
    

    private void PromoteToNextScene()
    {
		if((int)mType == (int)Singleton<ExperienceManager>.Instance.CurrentGameScene){
			this.SetButtonActive(true);
		}
    }
    private void InAppScene2Purchased()
    {
		if(mType == LevelBtnTypes.level2Btn){
			this.SetButtonActive(true);
		}
    }
    private void InAppScene3Purchased()
    {
		if(mType == LevelBtnTypes.level3Btn){
			this.SetButtonActive(true);
		}
    }


    public override void OnEventReleased(bool pointerInsideButtonArea)
    {
        base.OnEventReleased(pointerInsideButtonArea);
        if (pointerInsideButtonArea)
        {
            EventManager.TriggerEvent(EventsInGame.DissableMenuButtons);
			if(mType == LevelBtnTypes.level1Btn){
				Singleton<SceneManagerScript>.Instance.ChangeScene(GameScenes.BeachLevel);
				GameDataManager.persData.OppenedScene1 = true;
			};
			if(mType == LevelBtnTypes.level2Btn){
				Singleton<SceneManagerScript>.Instance.ChangeScene(GameScenes.VacationHouse);
				GameDataManager.persData.OppenedScene2 = true;
			};
			if(mType == LevelBtnTypes.level3Btn){
				Singleton<SceneManagerScript>.Instance.ChangeScene(GameScenes.UnderWater);
				GameDataManager.persData.OppenedScene3 = true;
			};
        }
	}
	/// <summary>
	/// level1Btn is not handled here, so it keeps the state GButton gives it. Levels 2 and 3 end up
	/// enabled exactly when their Locked flag is false.
	/// </summary>
	private void SetCurrentState(){
		if(mType == LevelBtnTypes.level2Btn){
			if(GameDataManager.persData.LockedScene2){
				this.SetButtonActive(false);
			}else if(!GameDataManager.persData.LockedScene2){
				this.SetButtonActive(true);
			}
		}
		if(mType == LevelBtnTypes.level3Btn){
			if(GameDataManager.persData.LockedScene3){
				this.SetButtonActive(false);
			}else if(!GameDataManager.persData.LockedScene3){
				this.SetButtonActive(true);
			}
		}
	}
}
