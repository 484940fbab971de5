/*
 * Drives Facebook sign-in for the game menu. Start caches the welcome text colour and starts a
 * coroutine that retries SDK initialisation every six seconds until it succeeds. When init
 * completes, the login state picks the logged-in or logged-out panel, and a logged-in user
 * triggers two Graph requests whose callbacks fill in the name, id and profile picture. Login,
 * share and invite each send their result to a callback that shows a modal message and records
 * analytics events. The login status, profile name and user id are static, so every instance
 * shares them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using TMPro;
using Prefabs;
using UnityEngine.Analytics;

public class FBScript : Singleton<FBScript>

{
    public enum LoginStatusCode{
        LoggingOut = 0,
        NotLoggedIn = 1,
        AttemptingFBLogin = 2,
        LoggedIn = 3,
        WaitingForConnection = 4
    }

    [SerializeField]
    private LoginWithFacebookStartMsg mLoginWithFacebookStartMsg;

	public GameObject LoggedIn;
	public GameObject LoggedOut;
	public GameObject WellcomeMessageNormal;
	public GameObject WellcomeMessagePressed;
	public GameObject LoginWithFBMessageNormal;
	public GameObject LoginWithFBMessagePressed;
	public GameObject LoginWithFBPressHelperHand;

	public static string ProfileName { get; set; }

	public GameObject ProfilePic;
	public Sprite ProfilePicSpr{ get; set; }

	public static string UserId { get; set; }
	
	public string ProfileEmail { get; set; }
	
	private Color32 previousFontColor;
	private int numberOfDistinctInvites;
	/// <summary>
	/// Ids already counted as invited while this object lives; only ids missing from it earn a
	/// reward, so inviting the same friend again adds nothing.
	/// </summary>
	private List<string> usersFBInvitationsList= new List<string>();

	private string gameLink = "https://play.google.com/store/apps/details?id=com.BriroBex.FruityParadise";
	public string AppLinkURL { get; set; }

	/// <summary>
	/// Static, so LoginStatusVar reports the same value for any instance; InitialiseFacebook sets
	/// it back to WaitingForConnection each time it starts.
	/// </summary>
	private static LoginStatusCode loginStatus=LoginStatusCode.WaitingForConnection;

	public LoginStatusCode LoginStatusVar{
		get { return loginStatus; }
	}

    public override void Awake()
    {
        base.Awake();
    }

	// Use this for initialization
	private void Start()
	{
		AppLinkURL = "https://fb.me/1217478361625274";

		// Cached so ResetWellcomeMessage can restore the colour after Invite turns the text red
		// for the offline warning.
		previousFontColor= WellcomeMessageNormal.GetComponent<TextMeshPro>().faceColor;

		StartCoroutine(InitialiseFacebook());
	}
		
	IEnumerator InitialiseFacebook(){
		loginStatus=LoginStatusCode.WaitingForConnection;

		// Polls until the SDK reports initialised; the loop condition alone ends the coroutine
		// once FB.IsInitialized turns true.
		while (!FB.IsInitialized){
			// FB.Init is called only while the status is not AttemptingFBLogin, and that status is
			// set just before the call, so a pending init is not started again on the next pass.
			if(IsInternetConnected && loginStatus != LoginStatusCode.AttemptingFBLogin){
				LoginWithFBMessageNormal.GetComponent<TextMeshPro>().text="Login with Facebook";
				LoginWithFBMessagePressed.GetComponent<TextMeshPro>().text="Login with Facebook";
				LoginWithFBPressHelperHand.SetActive(true);

				loginStatus=LoginStatusCode.AttemptingFBLogin;
				FB.Init(OnFBInitComplete,OnHideUnity);
			}else{
				LoginWithFBMessageNormal.GetComponent<TextMeshPro>().text="No internet connection";
				LoginWithFBMessagePressed.GetComponent<TextMeshPro>().text="No internet connection";
				LoginWithFBPressHelperHand.SetActive(false);

				DealWithFBMenus(FB.IsLoggedIn);
			}
			// The six-second wait spaces the retries instead of checking every frame.
			yield return new WaitForSeconds(6f);
		}
	}

	void OnFBInitComplete(){
		
		// Runs as the FB.Init callback; the prompt from mLoginWithFacebookStartMsg appears only
		// when init finishes without a logged-in user, and only if that reference is assigned.
		if(FB.IsLoggedIn){
			loginStatus=LoginStatusCode.LoggedIn;
		}else{
			loginStatus=LoginStatusCode.NotLoggedIn;

			if(mLoginWithFacebookStartMsg != null){
				mLoginWithFacebookStartMsg.ShowLoginMessage();
			}
		}
		StopCoroutine("InitialiseFacebook");
		DealWithFBMenus(FB.IsLoggedIn);
	}

	void OnHideUnity(bool isGameShown){
		// Freezes game time while the SDK hides the game and resumes at normal speed when it is
		// shown again.
		if(!isGameShown){
			Time.timeScale=0;
		}else{
			Time.timeScale=1;
		}
	}
	
	public void FBLogin(){
		// Login needs a connection, a finished init and no current session; when connected but not
		// ready, nothing happens and no text changes.
		if(IsInternetConnected && FB.IsInitialized && !FB.IsLoggedIn) {
            EventManager.TriggerEvent(EventsInGame.FacebookOpened);

			List<string> permissions = new List<string>();
			permissions.Add("public_profile");
			
			FB.LogInWithReadPermissions(permissions,AuthCallBack);
		}else if(!IsInternetConnected){
			LoginWithFBMessageNormal.GetComponent<TextMeshPro>().text="No internet connection";
			LoginWithFBMessagePressed.GetComponent<TextMeshPro>().text="No internet connection";
			LoginWithFBPressHelperHand.SetActive(false);
		}
	}
	
	void AuthCallBack(IResult result){
        EventManager.TriggerEvent(EventsInGame.FacebookClosed);

        if (result.Error != null) {
			Singleton<ModalAlert>.Instance.ShowModalMessage("Login to facebook failed!\nTry again!", "Warning");
		}else{
			if (!result.Cancelled) {
				this.DealWithFBMenus(FB.IsLoggedIn);

				//FB Login reward
				if(!GameDataManager.persData.FirstFacebookLogin){
					GameDataManager.persData.FirstFacebookLogin=true;
					Singleton<ModalAlert>.Instance.ShowModalMessage("Thank you for logging in on Facebook. Here is your FACEBOOK REWARD: <color=yellow>\n"+30000+" coins!</color>","Facebook Login",30000);
				}

			}else if (result.Cancelled) {
				Singleton<ModalAlert>.Instance.ShowModalMessage("Login cancelled!","Warning");
			}
		}
	}

	void DealWithFBMenus(bool isLoggedIn){
		
		if(isLoggedIn){
			// Both Graph requests are asynchronous, so the panels switch right away while the name
			// and picture arrive later through their callbacks.
			FB.API("/me?fields=first_name,last_name,id",HttpMethod.GET,DisplayWellcomeMessage);

			FB.API("me/picture?type=square&height=256&width=256",HttpMethod.GET,DisplayProfilePic);

			LoggedIn.SetActive(true);
			LoggedOut.SetActive(false);
		}else{
			LoggedIn.SetActive(false);
			LoggedOut.SetActive(true);
		}
	}
	
	//seem to have internet connection
	public static bool IsInternetConnected{
		// Reflects only the network type Unity reports, so any carrier or local network counts as
		// connected.
		get { 
			return Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork; 

		}
		set {
		}
	}

	void DisplayWellcomeMessage(IResult result){
		if(result.Error == null){
			// Reads first_name, last_name and id, the fields asked for in the request from
			// DealWithFBMenus, and casts each to string.
			ProfileName = (string) result.ResultDictionary["first_name"] + " " + (string) result.ResultDictionary["last_name"];
			UserId = (string) result.ResultDictionary["id"];

            // Raised only after ProfileName and UserId are set, so listeners can read them.
            EventManager.TriggerEvent(EventsInGame.FacebookInformationAvailable);

			WellcomeMessageNormal.GetComponent<TextMeshPro>().text= "Hi, " + ProfileName + " !\n Get rewards by inviting your friends!";
			WellcomeMessagePressed.GetComponent<TextMeshPro>().text= "Hi, " + ProfileName + " !\n Get rewards by inviting your friends!";

			Analytics.CustomEvent("FBLogin", new Dictionary<string, object>
				{
					{"ProfileName",ProfileName}
				});
		}else{
			Debug.Log(result.Error);
		}
	}

	void DisplayProfilePic(IGraphResult result){
		if(result.Texture != null){
			// The rect covers the whole downloaded texture and the pivot is its centre; the parent
			// is shown only once a picture exists.
			ProfilePicSpr=Sprite.Create(result.Texture,new Rect(0,0,result.Texture.width,result.Texture.height),new Vector2(0.5f,0.5f));
			Image ppic= ProfilePic.GetComponent<Image>();
			ppic.sprite=ProfilePicSpr;
			ProfilePic.transform.parent.gameObject.SetActive(true);
		}else{
			Debug.Log(result.Error);
		}
	}

	void GetProfileEmail(IResult result){
		if(result.Error == null){
			ProfileEmail = (string) result.ResultDictionary["email"];
			
			Analytics.CustomEvent("FBLogin", new Dictionary<string, object>
				{
					{"ProfileName", ProfileName+"---"+ProfileEmail}
				});
		}else{
			Debug.Log(result.Error);
		}
	}

	public void Share(){
		FB.FeedShare(string.Empty,new Uri(AppLinkURL),
		             "Fruity Paradise Free Slots","Be the next FRUITY PARADISE SLOTS CHAMPION!","Check out this game!",new Uri("http://www.brirobex.com/marketingStuff/slot3_2048x1536.png"),
		             string.Empty,ShareCallBack);
	}
		
	void ShareCallBack(IResult result){
		// A cancel or an error still shows the 40000-coin offer, but without the amount argument
		// that the success message passes.
		if (result.Cancelled) 
		{
			Debug.Log("Share Cancelled");
			Singleton<ModalAlert>.Instance.ShowModalMessage("Get <color=#DEFF13>"+40000+" coins</color> for sharing our game on Fabebook!","Share Cancelled!");
		}
		else if (!string.IsNullOrEmpty(result.Error)) 
		{
			Debug.Log("Error on share!");
			Singleton<ModalAlert>.Instance.ShowModalMessage("Get <color=#DEFF13>"+40000+" coins</color> for sharing our game on Fabebook!","Error on share!");
		}
		else if (!string.IsNullOrEmpty(result.RawResult)) 
		{
			Debug.Log("Facebook share rawResult = "+result.RawResult);
			Debug.Log("Success on share!");
			Analytics.CustomEvent("FBShare", new Dictionary<string, object>
				{
					{"ProfileName", ProfileName}
				});

			Singleton<ModalAlert>.Instance.ShowModalMessage("Thank you for spreading the news about the game!\n You've earned <color=#DEFF13>"+40000+" coins</color>!","Success on share!",40000);
		}		
	}

	public void Invite(){
		if(IsInternetConnected){

			// Every optional argument is null, so the SDK's request dialog lets the user pick the
			// recipients.
			FB.AppRequest("Come play this great game, Fruity Paradise!",
			              null, // target players
			              null, // filters
			              null, // excluded ids
			              null, // max recipients
			              null, // msg data
			              null, // title
			              InviteAppREquestCallback); // callback

			WellcomeMessageNormal.GetComponent<TextMeshPro>().text= "Hi, " + ProfileName + " !\n Get rewards by inviting your friends!";
			WellcomeMessagePressed.GetComponent<TextMeshPro>().text= "Hi, " + ProfileName + " !\n Get rewards by inviting your friends!";

		}else if(!IsInternetConnected){
			WellcomeMessageNormal.GetComponent<TextMeshPro>().text="No internet connection";
			WellcomeMessagePressed.GetComponent<TextMeshPro>().text="No internet connection";
			WellcomeMessageNormal.GetComponent<TextMeshPro>().faceColor=new Color(1,0,0,1);
			// The red warning lasts two seconds before ResetWellcomeMessage restores the greeting
			// and the cached colour.
			Invoke("ResetWellcomeMessage",2.0f);
		}
		
	}

	void ResetWellcomeMessage(){
		WellcomeMessageNormal.GetComponent<TextMeshPro>().text= "Hi, " + ProfileName + " !\n Get rewards by inviting your friends!";
		WellcomeMessagePressed.GetComponent<TextMeshPro>().text= "Hi, " + ProfileName + " !\n Get rewards by inviting your friends!";

		WellcomeMessageNormal.GetComponent<TextMeshPro>().faceColor=previousFontColor;
	}
	
	void InviteAppREquestCallback(IAppRequestResult result){
		Debug.Log(result.RawResult);
		
		// Reset for each callback, so the count and reward cover only this request.
		numberOfDistinctInvites=0;
		
		for(int i=0;i<result.ResultDictionary.Keys.Count;i++){
			// Only the "to" entry is used; its value is turned into text and split on commas to
			// get the recipient ids.
			if(result.ResultDictionary.ElementAt(i).Key.CompareTo("to") == 0){
				//for each person invited "to"
				
				string list = string.Empty + result.ResultDictionary.ElementAt(i).Value;
				
				string[] invitesList = list.Split(',');

				// For example, "a,b,c" where b was invited before adds a and c and gives a count
				// of 2; a single id with no comma takes the else branch.
				if(list.IndexOf(',')>0){//multiple invites
					for(int k=0;k<invitesList.Length;k++){
						if(!usersFBInvitationsList.Contains(invitesList[k])){
							usersFBInvitationsList.Add(invitesList[k]);
							numberOfDistinctInvites++;
						}
					}

					Analytics.CustomEvent("FBAppRequestDistinct", new Dictionary<string, object>//this event is used to get the number of distinct invitations
						{
							{"ProfileName", ProfileName},
							{"NumberOfDistinctInvites", numberOfDistinctInvites}
						});
				}else{//one invite
					if(!usersFBInvitationsList.Contains(list)){
						usersFBInvitationsList.Add(list);
						numberOfDistinctInvites++;

						
						Analytics.CustomEvent("FBAppRequestDistinct", new Dictionary<string, object>//this event is used to get the number of distinct invitations
							{
								{"ProfileName", ProfileName},
								{"NumberOfDistinctInvites", numberOfDistinctInvites}
							});
					}
				}
			}
		}
		
		if(numberOfDistinctInvites>0){
			// The reward is 5000 coins per new friend, so a count of 2 shows and passes 10000,
			// with "friends!" used for any count other than 1.
			Singleton<ModalAlert>.Instance.ShowModalMessage("You have invited "+numberOfDistinctInvites+" new "+((numberOfDistinctInvites == 1)?("friend!"):("friends!"))+"\nHere is your reward: <color=yellow>\n"+(numberOfDistinctInvites*5000).ToString()+" coins!</color>","Invite Reward",numberOfDistinctInvites*5000);
		}else{
			Singleton<ModalAlert>.Instance.ShowModalMessage("You haven't invited any new friend.\nGet "+5000+" coins for each new friend invited.","Facebook Invite");
		}
	}

	/// <summary>
	/// Returns the count from the most recent invite callback, not a total across calls.
	/// </summary>
	public int GetNumberOfDistinctInvites(){
		return numberOfDistinctInvites;
	}
	
}
