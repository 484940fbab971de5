/*
 * Opens a modal with daily, weekly and all-time tournament prize tables by writing RewardsValue
 * amounts into serialized text arrays. ModalaDialogController drives the modal under the
 * TournamentDetails type and calls back the IModalPannel methods to animate and toggle the object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;

public class TournamentDetailsController : MonoBehaviour, IModalPannel
{
	#region Variables
	[SerializeField]
	private Animator animator;
	[SerializeField]
	private Text[] dailyprizesValues;
	[SerializeField]
	private Text[] weeklyprizesValues;
	[SerializeField]
	private Text[] allTimeprizesValues;
	#endregion
	
	public void ShowTournamentDetails()
	{
		ModalaDialogController.Instance.ShowModalMessage(ModalaDialogController.ModalType.TournamentDetails, this);

		// Each loop stops at the shorter array, so 5 labels with 3 prizes fill labels 0 to 2 and
		// leave the rest unchanged.
		for(int j=0;j<dailyprizesValues.Length && j<RewardsValue.DailyPrizes.Length;j++)
		{
			dailyprizesValues[j].text = RewardsValue.DailyPrizes[j] + "\ncoins";
		}

		for(int j=0;j<weeklyprizesValues.Length && j<RewardsValue.WeeklyPrizes.Length;j++)
		{
			weeklyprizesValues[j].text = RewardsValue.WeeklyPrizes[j] + "\ncoins";
		}

		for(int j=0;j<allTimeprizesValues.Length && j<RewardsValue.AllTimePrizes.Length;j++)
		{
			allTimeprizesValues[j].text = RewardsValue.AllTimePrizes[j] + "\ncoins";
		}
	}
	
	public void Cancel()
	{
		// Closes through the shared dialog controller, then plays the button sound if enabled.
		ModalaDialogController.Instance.CloseModal(ModalaDialogController.ModalType.TournamentDetails, true);
		if(GameSettings.isSoundEnable && LeadearboardTable.buttonsSoundStatic!=null)
			LeadearboardTable.buttonsSoundStatic.Play();
	}
	
	#region IModalPannel implementation
	void IModalPannel.ShowPannel ()
	{
		this.gameObject.SetActive(true);
		animator.Play("ModalAlertPop");
	}

	void IModalPannel.ClosePannel ()
	{
		animator.Play("ModalAlertHide");
	}

	void IModalPannel.DisablePannel ()
	{
		this.gameObject.SetActive(false);
	}
	#endregion
}
