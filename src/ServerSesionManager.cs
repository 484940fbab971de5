/*
 * Creates the Azure App Service client and logs into it with the Facebook access token whenever
 * Facebook information becomes available. On a successful login it hands the client to the rank,
 * reward, prize-stat and score components. Start also starts the achievements and highscores
 * tables straight away, before any login has happened. A failed login raises AzureLoginFailed and
 * shows a warning alert. The static InserScore and QueryScore read the client's logged-in user, so
 * they depend on OnLoginCompleted having set it first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Unity3dAzure.AppServices;
using Facebook.Unity;

public class ServerSesionManager : Singleton<ServerSesionManager> {

	[Header("Azure App Service")]
	[SerializeField]
	private string _appUrl = "PASTE_YOUR_APP_URL";

	[SerializeField]
	private AchivmeantsTable mAchivmeantsTable;

	[SerializeField]
	private LeadearboardTable mLeadearboardTable;

	[SerializeField]
	private QueryPlayerPositionPeriodicly mQueryPlayerPositionPeriodicly;

	[SerializeField]
	private QueryPlayerRewards mQueryPlayerRewards;

	[SerializeField]
	private UpdatePlayerScore mUpdatePlayerScore;


	[SerializeField]
	private GerLeadearboardPrizesAndPlayerStats mGerLeadearboardPrizesAndPlayerStats;

	private MobileServiceClient _client;

	public MobileServiceClient getMobileServiceClient(){
		return _client;
	}
    
    // Use this for initialization
    void Start () {
		_client = new MobileServiceClient (_appUrl);
		EventManager.StartListening (EventsInGame.FacebookInformationAvailable, Login);
		mAchivmeantsTable.StartAchivments ();
		mLeadearboardTable.StartHighscores ();

    }

	public override void OnDestroy()
	{
		base.OnDestroy();
		EventManager.StopListening (EventsInGame.FacebookInformationAvailable, Login);
	}

	private void Login()
	{
		StartCoroutine (_client.Login (MobileServiceAuthenticationProvider.Facebook, AccessToken.CurrentAccessToken.TokenString, OnLoginCompleted));
	}
		
	private void OnLoginCompleted(IRestResponse<MobileServiceUser> response)
	{
		// Success needs both no error flag and status 200; anything else goes to the failure
		// branch.
		if (response.IsError == false && ((int)response.StatusCode == 200))
		{
			MobileServiceUser user = response.Data as MobileServiceUser;
			_client.User = user;
			// The event fires before the helper components receive the client.
			EventManager.TriggerEvent (EventsInGame.AzureLoginCompletted);
			mQueryPlayerPositionPeriodicly.intializaQueryPlayerPositionPeriodicly(_client);
			mQueryPlayerRewards.intializaPlayerRewards (_client);
			mGerLeadearboardPrizesAndPlayerStats.startGetStartupServerData (_client);
			mUpdatePlayerScore.startUpdatePlayerScore(_client);
		}
		else
		{
			Debug.LogWarning("Authorization Error: "+response.StatusCode);
			EventManager.TriggerEvent (EventsInGame.AzureLoginFailed);
			ModalAlert.Instance.ShowModalMessage ("Login to leaderboard server failed!\nTry again later!", "Warning");
		}
	}
	public static Highscore InserScore(){



		// All three period scores receive the same current win amount from StatisticsManager.
		return new Highscore {
			dailyScore = StatisticsManager.GetWinAmount(),
			wealyScore = StatisticsManager.GetWinAmount(),
			allTimeScore = StatisticsManager.GetWinAmount(),
			username = FBScript.ProfileName,
			id = ServerSesionManager.Instance.getMobileServiceClient().User.user.userId
		};
	}

	/// <summary>
	/// This body carries only the player's identity and no scores, for query requests.
	/// </summary>
	public static Highscore QueryScore (){
		return new Highscore {
			username = FBScript.ProfileName,
			id = ServerSesionManager.Instance.getMobileServiceClient().User.user.userId
		};
	}
}
