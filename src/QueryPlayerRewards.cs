/*
 * Fetches the player's pending achievement rewards once, right after the server login, and queues
 * each one as a ModalAlert message. The reward for each message is paid when the player closes
 * that message.
 */
using Unity3dAzure.AppServices;
using UnityEngine;

public class QueryPlayerRewards : MonoBehaviour {

	private MobileServiceClient mMobileServiceClient;

	[System.Serializable]
	public class PlayerAchivment{
		public string username;
		public int prizeValue;
		public string title;
		public string description;
	}

	[System.Serializable]
	public class PlayerAchivmentArray{
		public PlayerAchivment[] playerAchivements;
	}

	[SerializeField]
	private ModalRate mModalRate;

	void Start () {}

	void OnDestroy(){}


	public void intializaPlayerRewards(MobileServiceClient mobileServiceClient){
		mMobileServiceClient = mobileServiceClient;
		GetUserAchivments ();
	}

	/// <summary>
	/// GetUserAchivments
	/// </summary>	
	private void GetUserAchivments(){
		Highscore body = ServerSesionManager.QueryScore ();
		// No query parameters are sent; the player is identified by the username and id in the
		// body.
		StartCoroutine(mMobileServiceClient.InvokeApi<PlayerAchivmentArray, Highscore> ("GetPlayerAchivements",null, Method.POST, body, onGetUserAchivments));
	}

	private void onGetUserAchivments(IRestResponse<PlayerAchivmentArray> response)
	{
		if (response.IsError == false)
		{
			// An empty array shows nothing; otherwise ModalAlert queues the alerts and shows them
			// in array order.
			if(response.Data.playerAchivements.Length>0){
				for(int i=0;i<response.Data.playerAchivements.Length;i++){
					ModalAlert.Instance.ShowModalMessage (response.Data.playerAchivements[i].description, response.Data.playerAchivements[i].title,response.Data.playerAchivements[i].prizeValue);
				}
			}

		}
		else
		{
			Debug.Log(string.Format("Api Error Status:{0} Url: UserAchivment", response.StatusCode));
		}
	}
}
