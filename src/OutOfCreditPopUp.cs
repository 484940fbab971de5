/*
 * Offers a player who has run out of credit ways to earn or buy coins: rating the game, logging in
 * with Facebook, inviting friends, sharing the game or buying a coin pack. SetupPannel decides
 * which rows are visible from the rated flag and the Facebook login state. It runs when the pop-up
 * is shown and also whenever FacebookInformationAvailable fires while this object is enabled. Each
 * button handler first checks FBScript.IsInternetConnected and, when offline, shows a warning
 * through ModalAlert instead. The pop-up opens and closes through ModalaDialogController via
 * IModalPannel.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using UnityEngine.Analytics;

public class OutOfCreditPopUp : Singleton<OutOfCreditPopUp>, IModalPannel  {
	[SerializeField]
	private Animator animator;

	[SerializeField]
	private GameObject messageRow;

	[SerializeField]
	private GameObject rateGameRow;

	[SerializeField]
	private GameObject loginWithFacebookRow;

	[SerializeField]
	private GameObject inviteFacebookFriendsRow;

	[SerializeField]
	private GameObject buyCoinsRow;

	[SerializeField]
	private GameObject shareGameFacebookRow;

	[SerializeField]
	private Text rateRowText;

	[SerializeField]
	private Text buyCoinsText;

	[SerializeField]
	private Text inviteFacebookText;

	[SerializeField]
	private Text logInWithFacebook;

	[SerializeField]
	private Text shareGameText;

	/// <summary>
	/// The listener is registered only while the object is enabled, so a login that finishes while
	/// the pop-up is hidden does not refresh it; ShowOutOfcreditPannel refreshes the rows on the
	/// next show.
	/// </summary>
	void OnEnable(){
		EventManager.StartListening (EventsInGame.FacebookInformationAvailable, SetupPannel);
	}

	void OnDisable(){
		EventManager.StopListening (EventsInGame.FacebookInformationAvailable, SetupPannel);
	}

	void Awake()
	{
		base.Awake ();
		// The object starts hidden, and the canvas group alpha is set to 1 so the panel is fully
		// visible once ShowPannel activates it.
		gameObject.SetActive(false);
		GetComponent<CanvasGroup> ().alpha = 1;
	}
	public void ShowOutOfcreditPannel()
	{
		// The rows are refreshed before the modal is queued, so the panel matches the current
		// rated and login state when it appears.
		SetupPannel ();
		ModalaDialogController.Instance.ShowModalMessage (ModalaDialogController.ModalType.OutOfcreditPannel, this);
	}

	public void Cancel()
	{
		ModalaDialogController.Instance.CloseModal (ModalaDialogController.ModalType.OutOfcreditPannel,true);
		if (GameSettings.isSoundEnable == true && LeadearboardTable.buttonsSoundStatic != null)
			LeadearboardTable.buttonsSoundStatic.Play ();
	}

	public void LoginWithFacebook()
	{
		if(FBScript.IsInternetConnected == true){
			if(FB.IsLoggedIn == false){
				FBScript.Instance.FBLogin ();
				Analytics.CustomEvent("OutOfCreditPopUp LoginWithFacebook");
			}else{
				// When the player is already logged in, the refresh hides the login row and shows
				// the invite and share rows.
				SetupPannel();
			}
			if (GameSettings.isSoundEnable == true && LeadearboardTable.buttonsSoundStatic != null)
				LeadearboardTable.buttonsSoundStatic.Play ();
		}else{
			ModalAlert.Instance.ShowModalMessage ("No internet connection!", "Warning");
		}
	}

	public void RateGame()
	{
		if(FBScript.IsInternetConnected == true){
			// When the game is already rated, the tap does nothing, not even the button sound.
			if(GameDataManager.Instance.IsGameRatedOnStore() == false)
			{
				Analytics.CustomEvent("OutOfCreditPopUp RateGame");
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.BriroBex.FruityParadise");
				if (GameSettings.isSoundEnable == true && LeadearboardTable.buttonsSoundStatic != null)
					LeadearboardTable.buttonsSoundStatic.Play ();
				// The rated flag, the row refresh and the 100000-coin thank-you message follow a
				// tenth of a second after the store page opens; the coins are paid when the player
				// closes that ModalAlert message.
				Invoke ("actionAfterRate", 0.1f);
			}
		}else{
			ModalAlert.Instance.ShowModalMessage ("No internet connection!", "Warning");
		}
	}

	private void actionAfterRate(){
		GameDataManager.Instance.SetGameRatedOnStore();
		SetupPannel ();
		ModalAlert.Instance.ShowModalMessage ("Thank you for rating us!\n You've earned <color=#DEFF13>" + 100000 + " coins</color> for you review!", "Thank you!", 100000);
	}

	public void InviteFacebookFriends ()
	{
		if(FBScript.IsInternetConnected == true){
			if(FB.IsLoggedIn == false){
				ModalAlert.Instance.ShowModalMessage ("Please login with Facebook!", "Warning");
			}else{
				FBScript.Instance.Invite ();
				Analytics.CustomEvent("OutOfCreditPopUp InviteFacebookFriends");
				if (GameSettings.isSoundEnable == true && LeadearboardTable.buttonsSoundStatic != null)
					LeadearboardTable.buttonsSoundStatic.Play ();
			}
		}else{
			ModalAlert.Instance.ShowModalMessage ("No internet connection!", "Warning");
		}
	}

	public void BuyCoins()
	{
		if(FBScript.IsInternetConnected == true){
			// This always buys the first consumable product ID listed in Purchaser.
			Purchaser.Instance.BuyProductID(Purchaser.Instance.KProductIDConsumable[0]);
			Analytics.CustomEvent("OutOfCreditPopUp BuyCoins");
			if (GameSettings.isSoundEnable == true && LeadearboardTable.buttonsSoundStatic != null)
				LeadearboardTable.buttonsSoundStatic.Play ();
		}else{
			ModalAlert.Instance.ShowModalMessage ("No internet connection!", "Warning");
		}
	}

	public void ShareGame()
	{
		if(FBScript.IsInternetConnected == true){
			// When the player is not logged in, the tap only plays the button sound.
			if(FB.IsLoggedIn == true){
				Analytics.CustomEvent("OutOfCreditPopUp ShareGame");
				FBScript.Instance.Share ();
			}
			if (GameSettings.isSoundEnable == true && LeadearboardTable.buttonsSoundStatic != null)
				LeadearboardTable.buttonsSoundStatic.Play ();
		}else{
			ModalAlert.Instance.ShowModalMessage ("No internet connection!", "Warning");
		}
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
	}
		
	private void SetupPannel(){
		// The rate row is visible only while the game is not rated.
		rateGameRow.SetActive(!GameDataManager.Instance.IsGameRatedOnStore());

		if (FB.IsLoggedIn == true) {
			loginWithFacebookRow.SetActive(false);
			inviteFacebookFriendsRow.SetActive (true);
			shareGameFacebookRow.SetActive (true);
			// When the player is logged in, exactly one of the rate row and the message row is
			// visible; when logged out, the message row is always shown.
			if(!GameDataManager.Instance.IsGameRatedOnStore()){
				messageRow.SetActive (false);
			}else{
				messageRow.SetActive (true);
			}
		} else {
			loginWithFacebookRow.SetActive(true);
			inviteFacebookFriendsRow.SetActive (false);
			shareGameFacebookRow.SetActive (false);
			messageRow.SetActive (true);
		}

		buyCoinsRow.SetActive (true);

		// The coin amounts in these texts are fixed numbers; only the coin pack size and its price
		// come from Purchaser.
		rateRowText.text = "Rate our game and get <color=#DEFF13>" + 100000 + " coins</color>!";
		buyCoinsText.text = "<color=#DEFF13>Buy " + Purchaser.Instance.getCoinsBought() + " coins</color> for only " + Purchaser.Instance.getCoinsPrices() + "!";
		inviteFacebookText.text = "Get <color=#DEFF13>" + 5000 + " coins</color> for each friend you invite to the game!";
		logInWithFacebook.text = "Get <color=#DEFF13>" + 30000 + " coins</color>, login with Facebook!";
		shareGameText.text = "Get <color=#DEFF13>" + 40000 + " coins</color> for sharing our game on Fabebook!";
	}
}
