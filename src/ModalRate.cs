/*
 * Asks the player to rate the game on the store, only while the game is not yet marked as rated.
 * ShowRateModal queues the panel with ModalaDialogController, Cancel or RateGame closes it, and
 * DisablePannel clears ratedQued so the prompt can be requested again.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class ModalRate : MonoBehaviour, IModalPannel  {

	private bool ratedQued = false;

	[SerializeField]
	private Animator animator;

	public void ShowRateModal()
	{
		if(GameDataManager.Instance.IsGameRatedOnStore() == false && ratedQued == false){
			ratedQued = true;
			ModalaDialogController.Instance.ShowModalMessage (ModalaDialogController.ModalType.ModalRate, this);
		}
	}

	public void Cancel()
	{
		ModalaDialogController.Instance.CloseModal (ModalaDialogController.ModalType.ModalRate,true);
		Analytics.CustomEvent("Rate Cancelled After Prize");
		if (GameSettings.isSoundEnable == true && LeadearboardTable.buttonsSoundStatic != null) 
			LeadearboardTable.buttonsSoundStatic.Play ();
	}

	public void RateGame()
	{
		// The game is marked rated before the store page opens, so ShowRateModal stops offering
		// the prompt even if the player leaves the store without rating.
		GameDataManager.Instance.SetGameRatedOnStore();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.BriroBex.FruityParadise");
		Analytics.CustomEvent("RateButtonPressed After Prize");
		ModalaDialogController.Instance.CloseModal (ModalaDialogController.ModalType.ModalRate,true);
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
		ratedQued = false;
	}
}
