/*
 * Runs a modal panel listing ways to earn coins, with buttons to rate the game, log in with
 * Facebook, invite friends, share and buy coins. SetupPannel picks the visible rows from the
 * Facebook login state and the stored rated flag and fills the reward texts. It runs before the
 * panel opens, after a rating, on a login tap while already logged in, and whenever
 * FacebookInformationAvailable fires while the object is enabled. ModalaDialogController opens and
 * closes the panel under the OutOfcreditPannel type and calls back the IModalPannel methods.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.Assertions;
using Facebook.Unity;

public class RewardsInfoController : Singleton<RewardsInfoController>, IModalPannel
{
	#region Variables
	[SerializeField]
	private Animator animator;
	[SerializeField]
	private GameObject rateGameRow;
	[SerializeField]
	private GameObject loginWithFacebookRow;
	[SerializeField]
	private GameObject inviteFacebookFriendsRow;
	[SerializeField]
	private GameObject shareGameFacebookRow;
	[SerializeField]
	private GameObject emptyRow;
	[SerializeField]
	private Text rewardsDetailsText;
	[SerializeField]
	private Text rateRowText;
	[SerializeField]
	private Text inviteFacebookText;
	[SerializeField]
	private Text logInWithFacebook;
	[SerializeField]
	private Text shareGameText;
	#endregion

	private void OnEnable()
	{
		// Listening only while enabled lets the rows refresh when Facebook data arrives; OnDisable
		// removes the same handler so no subscription outlives the enabled state.
		EventManager.StartListening(EventsInGame.FacebookInformationAvailable, SetupPannel);
	}
	
	private void OnDisable()
	{
		EventManager.StopListening(EventsInGame.FacebookInformationAvailable, SetupPannel);
	}
	
	private void Awake()
	{
		base.Awake();
		// The panel starts inactive, and the CanvasGroup is set to full opacity so it is visible
		// once ShowPannel activates it.
		gameObject.SetActive(false);
		
		GetComponent<CanvasGroup>().alpha = 1.0f;
	}

	public void ShowRewardsInfo()
	{
		// Rows are laid out first so the modal opens matching the current login and rating state.
		SetupPannel();
		ModalaDialogController.Instance.ShowModalMessage(ModalaDialogController.ModalType.OutOfcreditPannel, this);
	}

	public void Cancel()
	{
		ModalaDialogController.Instance.CloseModal(ModalaDialogController.ModalType.OutOfcreditPannel, true);
		if(GameSettings.isSoundEnable && LeadearboardTable.buttonsSoundStatic!=null)
			LeadearboardTable.buttonsSoundStatic.Play();
	}
	
	public void LoginWithFacebook()
	{
		// Without a session this starts the login and logs an analytics event; with one it only
		// refreshes the rows.
		if(!FB.IsLoggedIn)
		{
			FBScript.Instance.FBLogin();
			Analytics.CustomEvent("RewardsInfoController FBLogin");
		}
		else
		{
			SetupPannel();
		}
		if(GameSettings.isSoundEnable && LeadearboardTable.buttonsSoundStatic!=null)
			LeadearboardTable.buttonsSoundStatic.Play();
	}

	public void RateGame()
	{
		// The rated flag is set before the store page opens, so a second tap finds it set and does
		// nothing; the rows and thank-you alert follow a tenth of a second later through Invoke.
		if(!GameDataManager.Instance.IsGameRatedOnStore())
		{
			GameDataManager.Instance.SetGameRatedOnStore();
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.RaldavanGames.FruityParadise");
			Analytics.CustomEvent("RewardsInfoController RateGame");
			if(GameSettings.isSoundEnable && LeadearboardTable.buttonsSoundStatic!=null)
				LeadearboardTable.buttonsSoundStatic.Play();
			Invoke ("actionAfterRate",0.1f);
		}
	}

	private void actionAfterRate()
	{
		// Rebuilding now hides the rate row, since the rated flag has just been set.
		SetupPannel();
		ModalAlert.Instance.ShowModalMessage("Thank you for rating us!\n You've earned <color=#DEFF13>"+100000+" coins</color> for your review!", "Thank you!", 100000, 0, 0);

	}

	public void InviteFacebookFriends()
	{
		FBScript.Instance.Invite();
		Analytics.CustomEvent("RewardsInfoController InviteFacebookFriends");
		if(GameSettings.isSoundEnable && LeadearboardTable.buttonsSoundStatic!=null)
			LeadearboardTable.buttonsSoundStatic.Play();
	}
	
	public void BuyCoins()
	{
		Purchaser.Instance.BuyProductID(Purchaser.Instance.KProductIDConsumable[0]);
		if(GameSettings.isSoundEnable && LeadearboardTable.buttonsSoundStatic!=null)
			LeadearboardTable.buttonsSoundStatic.Play();
	}

	public void ShareGame()
	{
		// Sharing needs an active session; without one only the button sound plays.
		if(FB.IsLoggedIn)
		{
			Analytics.CustomEvent("RewardsInfoController ShareGame");
			FBScript.Instance.Share();
		}
		if(GameSettings.isSoundEnable && LeadearboardTable.buttonsSoundStatic!=null)
			LeadearboardTable.buttonsSoundStatic.Play();
	}

	#region IModalPannel implementation
	void IModalPannel.ShowPannel ()
	{
		this.gameObject.SetActive(true);
		animator.Play("ModalAlertPop");
		// Opening hides the menu banner ad and closing shows it again; deactivating the object is
		// left to DisablePannel.
		AdmobScript.Instance.RemoveMenuBanner();
	}
	void IModalPannel.ClosePannel ()
	{
		animator.Play("ModalAlertHide");
		AdmobScript.Instance.ShowMenuBanner();
	}
	void IModalPannel.DisablePannel ()
	{
		this.gameObject.SetActive(false);
	}
	#endregion
	
	#region Private methods
	private void SetupPannel()
	{
		rateGameRow.SetActive(!GameDataManager.Instance.IsGameRatedOnStore());
		if(FB.IsLoggedIn)
		{
			loginWithFacebookRow.SetActive(false);
			inviteFacebookFriendsRow.SetActive(true);
			shareGameFacebookRow.SetActive(true);
		}
		else
		{
			loginWithFacebookRow.SetActive(true);
			inviteFacebookFriendsRow.SetActive(false);
			shareGameFacebookRow.SetActive(false);
		}

		// emptyRow shows unless the player is logged in and has not rated; for example, logged in
		// and unrated shows the rate, invite and share rows with emptyRow hidden.
		if(!FB.IsLoggedIn || GameDataManager.Instance.IsGameRatedOnStore())
		{
			emptyRow.SetActive(true);
		}
		else
		{
			emptyRow.SetActive(false);
		}

		rateRowText.text = "Rate our game and get <color=#DEFF13>"+100000+" coins</color>!";
		inviteFacebookText.text = "Get <color=#DEFF13>"+5000+" coins</color> for each friend you invite to the game!";
		logInWithFacebook.text = "Get <color=#DEFF13>"+30000+" coins</color>, login with Facebook!";
		shareGameText.text = "Get <color=#DEFF13>"+40000+" coins</color> for sharing our game on Fabebook!";

		rewardsDetailsText.text = "   <color=#DEFF13>MISTERY REWARD</color>: You receive a mistery reward, every 3 hours!"+
						"<color=#DEFF13>\n   DAILY REWARD</color>: You receive a daily bonus of minimum "+10000+" coins every day!";
	}
	#endregion
}
