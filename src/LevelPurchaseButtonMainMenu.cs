/*
 * On a release inside, broadcasts DissableMenuButtons, opens the quick in-app purchase panel for
 * level 2 or 3, and announces the level on offer through FastPurchaseLevel2 or FastPurchaseLevel3.
 */
using UnityEngine;

public class LevelPurchaseButtonMainMenu : GButton {
	public LevelBtnTypes mType;
	
	private void Awake(){
	}
	
    public override void OnEventReleased(bool pointerInsideButtonArea)
    {
        base.OnEventReleased(pointerInsideButtonArea);
        if (pointerInsideButtonArea)
        {
            EventManager.TriggerEvent(EventsInGame.DissableMenuButtons);
			// Any other mType, such as level1Btn, still disables the menu buttons but opens no
			// panel.
			if(mType == LevelBtnTypes.level2Btn){
				Singleton<FastInAppPurchasePanel>.Instance.SetActive();
				Singleton<FastInAppPurchasePanel>.Instance.InAppPurchasePanelShow();
				EventManager.TriggerEvent(EventsInGame.FastPurchaseLevel2);
			}else if(mType == LevelBtnTypes.level3Btn){
				Singleton<FastInAppPurchasePanel>.Instance.SetActive();
				Singleton<FastInAppPurchasePanel>.Instance.InAppPurchasePanelShow();
				EventManager.TriggerEvent(EventsInGame.FastPurchaseLevel3);
			}
        }
    }
}
