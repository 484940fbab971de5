/*
 * Turns an Escape key release on Android, which is how the back button is reported, into a
 * PhoneBackButtonPressed event. On other platforms nothing fires.
 */
using UnityEngine;

public class PhoneBackButton : MonoBehaviour {
	ClosePaytableButton closePaytableButton;
	MenuButton menuButton;

	void Update() {

		if(Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android){
			EventManager.TriggerEvent(EventsInGame.PhoneBackButtonPressed);
		}
	}
}
