/*
 * Shows a Facebook login prompt at most once for the life of this object. A second
 * ShowLoginMessage call destroys the object instead, and DisablePannel destroys it after the
 * prompt has been dismissed. LoginWithFacebook starts a login only when the player is not logged
 * in yet, then closes the modal either way.
 */
using UnityEngine;
using Facebook.Unity;

namespace Prefabs{
	public class LoginWithFacebookStartMsg : MonoBehaviour , IModalPannel {
		[SerializeField]
		private Animator animator;
		private bool startLoginShowed = false;

		public void ShowLoginMessage()
		{
			if (startLoginShowed == false) {
				ModalaDialogController.Instance.ShowModalMessage (ModalaDialogController.ModalType.LoginWithFacebookStartMessage, this);
				startLoginShowed = true;
			} else {
				Destroy (gameObject);
			}
		}

		public void Cancel()
		{
			ModalaDialogController.Instance.CloseModal (ModalaDialogController.ModalType.LoginWithFacebookStartMessage,true);
			if (GameSettings.isSoundEnable == true && LeadearboardTable.buttonsSoundStatic != null)
				LeadearboardTable.buttonsSoundStatic.Play ();
		}

		public void LoginWithFacebook()
		{
			if(FB.IsLoggedIn == false){
				FBScript.Instance.FBLogin ();
			}
			// Cancel passes true here while this call passes false; what the second argument
			// changes is decided by ModalaDialogController.
			ModalaDialogController.Instance.CloseModal (ModalaDialogController.ModalType.LoginWithFacebookStartMessage,false);
			if (GameSettings.isSoundEnable == true && LeadearboardTable.buttonsSoundStatic != null)
				LeadearboardTable.buttonsSoundStatic.Play ();
		}

		void IModalPannel.ShowPannel ()
		{
			gameObject.SetActive (true);
			animator.Play ("ModalAlertPop");
		}

		void IModalPannel.ClosePannel (){
			animator.Play ("ModalAlertHide");
		}
		void IModalPannel.DisablePannel ()
		{
			gameObject.SetActive (false);
			Destroy (gameObject);
		}
	}
}
