/*
 * Prompts the player to log in with Facebook to reach the leaderboard, and can be shown any number
 * of times. When the player is already logged in, the login button raises
 * FacebookInformationAvailable itself instead of starting a new login. That way its listeners,
 * such as the server login in ServerSesionManager and the refresh in OutOfCreditPopUp, still run.
 */
using UnityEngine;
using Facebook.Unity;
using UnityEngine.UI;

namespace Prefabs{
	public class ModalLoginWithFacebook : MonoBehaviour , IModalPannel {
		[SerializeField]
		private Animator animator;

		[SerializeField]
		private Text message;

		public void ShowLoginMessage()
		{
			ModalaDialogController.Instance.ShowModalMessage (ModalaDialogController.ModalType.ModalLoginWithFacebook, this);
		}

		public void Cancel()
		{
			ModalaDialogController.Instance.CloseModal (ModalaDialogController.ModalType.ModalLoginWithFacebook,true);
			if (GameSettings.isSoundEnable == true && LeadearboardTable.buttonsSoundStatic != null)
				LeadearboardTable.buttonsSoundStatic.Play ();
		}

		public void LoginWithFacebook()
		{
			if(FB.IsLoggedIn == false){
				FBScript.Instance.FBLogin ();
			}else{
				EventManager.TriggerEvent (EventsInGame.FacebookInformationAvailable);
			}
			ModalaDialogController.Instance.CloseModal (ModalaDialogController.ModalType.ModalLoginWithFacebook,false);
			if (GameSettings.isSoundEnable == true && LeadearboardTable.buttonsSoundStatic != null)
				LeadearboardTable.buttonsSoundStatic.Play ();
		}

		void IModalPannel.ShowPannel ()
		{
			gameObject.SetActive (true);
			animator.Play ("ModalAlertPop");
			// The message text is chosen each time the panel opens, from the login state at that
			// moment.
			if (FB.IsLoggedIn == true) {
				message.text = "Login to acces the leadearboard and win the daily contests!";
			} else {
				message.text = "Login with Facebook to acces the leadearboard and win the daily contests!";
			}
		}

		void IModalPannel.ClosePannel (){
			animator.Play ("ModalAlertHide");
		}
		void IModalPannel.DisablePannel ()
		{
			gameObject.SetActive (false);
		}
	}
}
