/*
 * Queues titled messages and shows them one at a time in a shared alert panel, paying out any
 * coin, bomb or heart reward when the player closes the message. ShowModalMessage appends to
 * messageQue and, when no message is current, takes the first one and asks ModalaDialogController
 * to open the panel. Close grants the current reward. If the queue is empty it then closes the
 * modal; otherwise it hides the panel object, and half a second later ShowNextModalMessage shows
 * the next message in the same panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ModalAlert : Singleton<ModalAlert>, IModalPannel {

	[SerializeField]
	private GameObject modalAlertObject;

	[SerializeField]
	private Text titleBox;

	[SerializeField]
	private Text messageBox;

	/// <summary>
	/// Null means no message is on screen; ShowModalMessage and ShowNextModalMessage dequeue only
	/// while it is null.
	/// </summary>
	private Message curentMessage=null;

	[SerializeField]
	private AudioSource rewardReceivedSound;

	private List<Message> messageQue = new List<Message>();

	[SerializeField]
	private Animator animator;

	[SerializeField]
	private ParticleSystem rewardReceivedParticles;

	public void ShowModalMessage(string message,string messageName,int prizeValue=0,int hearts = 0,int bombs=0){

		messageQue.Add(Message.Create (message,messageName,prizeValue,hearts,bombs));

		// The count is above zero right after the Add, so curentMessage is the real gate; messages
		// added while one is showing wait in the queue.
		if (messageQue.Count > 0 && curentMessage == null) {
			curentMessage = messageQue [0];
			messageQue.RemoveAt(0);
			titleBox.text = curentMessage.title;
			messageBox.text = curentMessage.message;
			ModalaDialogController.Instance.ShowModalMessage (ModalaDialogController.ModalType.ModalAlert, this);
		}
	}

	public void Close()
	{
		if (curentMessage != null) {
			if (curentMessage.prizeValue > 0 || curentMessage.bombs>0 || curentMessage.hearts>0) {
				rewardReceivedParticles.Stop ();
				rewardReceivedSound.Play ();
				// Only the first positive field, in the order coins, bombs, hearts, is granted. A
				// message with 500 coins and 2 bombs adds only the 500 coins.
				if (curentMessage.prizeValue > 0) {
					CoinManager.Instance.AddRewardsWins (curentMessage.prizeValue);
				} else if (curentMessage.bombs > 0) {
					GameDataManager.persData.NrOfBomsbs += curentMessage.bombs;
				} else if (curentMessage.hearts > 0) {
					GameDataManager.persData.NrOfFirstAids += curentMessage.hearts;
				}
			}
		}
		if (GameSettings.isSoundEnable == true && LeadearboardTable.buttonsSoundStatic != null)
			LeadearboardTable.buttonsSoundStatic.Play ();
		if (messageQue.Count == 0) {
			curentMessage = null;
			ModalaDialogController.Instance.CloseModal (ModalaDialogController.ModalType.ModalAlert, true);
		} else {
			modalAlertObject.SetActive (false);
			curentMessage = null;
			// The modal stays open in ModalaDialogController between messages; only the panel
			// object is hidden during the half-second gap.
			Invoke ("ShowNextModalMessage", .5f);

		}
	}

	private void ShowNextModalMessage(){
		
		if (messageQue.Count > 0 && curentMessage == null) {
			curentMessage = messageQue [0];
			messageQue.RemoveAt(0);
			titleBox.text = curentMessage.title;
			messageBox.text = curentMessage.message;
			modalAlertObject.SetActive (true);
			if (curentMessage.prizeValue > 0 || curentMessage.bombs > 0 || curentMessage.hearts > 0) {
				rewardReceivedParticles.Play ();
				rewardReceivedSound.Play ();
			}
		}
	}

	void IModalPannel.ShowPannel ()
	{
		modalAlertObject.SetActive (true);
		animator.Play ("ModalAlertPop");
		if (curentMessage.prizeValue > 0 || curentMessage.bombs > 0 || curentMessage.hearts > 0) {
			rewardReceivedSound.Play ();
			rewardReceivedParticles.Play ();
		}
	}

	void IModalPannel.ClosePannel (){
		animator.Play ("ModalAlertHide");
	}
	void IModalPannel.DisablePannel ()
	{
		modalAlertObject.SetActive (false);
	}
}
