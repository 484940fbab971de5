/*
 * Shows a pop-up with the player's new leaderboard rank and the prize amounts, and counts down to
 * the end of that tournament. ShowRateModal fills the texts, stores the board type and hands
 * itself to ModalaDialogController, which then drives ShowPannel, ClosePannel and DisablePannel
 * through IModalPannel. ShowPannel picks the tournament end time from the board type and starts a
 * countdown coroutine that ticks once per second. modalQued blocks new requests until
 * DisablePannel clears it, and dontShowThis, set by Cancel, blocks them for the life of this
 * component.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System;

public class LeadeoardPlacePopUp : MonoBehaviour ,IModalPannel {

	/// <summary>
	/// True from an accepted request until DisablePannel runs, so a second rank change while the
	/// pop-up is waiting or open is dropped.
	/// </summary>
	private bool modalQued = false;

	[SerializeField]
	private Animator animator;

	private bool dontShowThis = false;

	[SerializeField]
	private Text[] prizesValues;

	[SerializeField]
	private Text title;

	[SerializeField]
	private Text message;

	[SerializeField]
	private Text tournamentEndTimeText;

	[SerializeField]
	private TimeSpan timeUntilTurnamentEnd;

	private LeadearboardTable.DisplayedLeadearBoardType messageType;

	public void ShowRateModal(int[] prizes, int curentPostion,string title,LeadearboardTable.DisplayedLeadearBoardType messageType)
	{
		if(dontShowThis == false && modalQued == false){
			// Fills only as many slots as both arrays share; extra prizes or extra text slots are
			// left unchanged.
			for (int i = 0; i < prizesValues.Length && i < prizes.Length; i++)
			prizesValues [i].text = prizes [i] + "\ncoins";
			message.text = "You're doing great!\n You are now number "+ curentPostion + " in the "+ title + "!";
			this.title.text = title;
			modalQued = true;
			this.messageType = messageType;
			ModalaDialogController.Instance.ShowModalMessage (ModalaDialogController.ModalType.ModalLeadearbaodPlace, this);
		}
	}

	public void Cancel()
	{
		ModalaDialogController.Instance.CloseModal (ModalaDialogController.ModalType.ModalLeadearbaodPlace,true);
		Analytics.CustomEvent("LeadeoardPlacePopUp dontShowThis");
		// Nothing in this class clears this flag, so once it is set ShowRateModal does nothing
		// from then on.
		dontShowThis = true;
		if (GameSettings.isSoundEnable == true &&LeadearboardTable.buttonsSoundStatic != null)
			LeadearboardTable.buttonsSoundStatic.Play ();
	}

	public void OkAction(){
		Analytics.CustomEvent("LeadeoardPlacePopUp Ok");
		ModalaDialogController.Instance.CloseModal (ModalaDialogController.ModalType.ModalLeadearbaodPlace,true);
		if (GameSettings.isSoundEnable == true &&LeadearboardTable.buttonsSoundStatic != null) 
		LeadearboardTable.buttonsSoundStatic.Play ();
	}

	void IModalPannel.ShowPannel ()
	{
		gameObject.SetActive (true);
		animator.Play ("ModalAlertPop");
		// A messageType not listed here keeps whatever countdown value was stored before.
		switch (messageType) {
		case LeadearboardTable.DisplayedLeadearBoardType.AllTime:
			timeUntilTurnamentEnd = GerLeadearboardPrizesAndPlayerStats.getTimeUntiMonthlyEnds ();
			break;
		case LeadearboardTable.DisplayedLeadearBoardType.Daily:
			timeUntilTurnamentEnd = GerLeadearboardPrizesAndPlayerStats.getTimeUntilDailyEnds ();
			break;
		case LeadearboardTable.DisplayedLeadearBoardType.Weaekly:
			timeUntilTurnamentEnd = GerLeadearboardPrizesAndPlayerStats.getTimeUntilWeeklyEnds ();
			break;
		}
		StartCoroutine ("updateTournamentEndTime");
	}

	void IModalPannel.ClosePannel (){
		animator.Play ("ModalAlertHide");
	}

	void IModalPannel.DisablePannel ()
	{
		gameObject.SetActive (false);
		modalQued = false;
	}

	IEnumerator updateTournamentEndTime(){

		while (true) {
			// A second is subtracted before the text is shown, so the first tick already shows one
			// second less. Example: 1 day 2 h 3 m 5 s becomes "26h 3m 4s", because the hours come
			// from TotalHours cast to int rather than from the Hours field.
			timeUntilTurnamentEnd =	timeUntilTurnamentEnd.Subtract (new TimeSpan(0,0,1));
			string text = "Turnament ends in: "+ (int)timeUntilTurnamentEnd.TotalHours +"h "+ timeUntilTurnamentEnd.Minutes + "m "+timeUntilTurnamentEnd.Seconds + "s";
			tournamentEndTimeText.text = text;
			yield return new WaitForSeconds(1);
		}
	}
}
