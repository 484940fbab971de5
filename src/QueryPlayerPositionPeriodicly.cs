/*
 * Polls the server for the player's daily leaderboard rank and shows LeadeoardPlacePopUp when the
 * rank has risen enough. After initialization with a logged-in client, queryUserScores waits one
 * minute and then sends a request every five minutes; the reply handler compares the new rank with
 * the stored one. Opening the leaderboard screen stops polling, and closing it restarts polling
 * and the pop-up timer.
 */
using Unity3dAzure.AppServices;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


public class QueryPlayerPositionPeriodicly : MonoBehaviour
{
	[System.Serializable]
	public class LeadearboardPostion{
		public int playerPos;
		public string username;
		public int score;
	}

	private MobileServiceClient mMobileServiceClient;

	/// <summary>
	/// -1 means no rank has been received yet.
	/// </summary>
	private int dailyPostion = -1;
	private int weaklyPostion = -1;
	private int allPostion = -1;

	private float timeLastPopUpDisplayed;

	[SerializeField]
	private LeadeoardPlacePopUp leadeoardPlacePopUp;


	void OnEnable(){
		EventManager.StartListening (EventsInGame.OpenLeadearboard, OpenLeadearboard);
		EventManager.StartListening (EventsInGame.CloseLeadearboard, CloseLeadearboard);
	}

	void OnDisable(){
		EventManager.StopListening (EventsInGame.OpenLeadearboard, OpenLeadearboard);
		EventManager.StopListening (EventsInGame.CloseLeadearboard, CloseLeadearboard);
	}

	public void intializaQueryPlayerPositionPeriodicly(MobileServiceClient mobileServiceClient){
		mMobileServiceClient = mobileServiceClient;
		StartCoroutine ("queryUserScores");
	}

	IEnumerator queryUserScores(){
		yield return new WaitForSeconds (60);
		while(true){
			//Get daily postion
			List<RequestParameters> param = new List<RequestParameters>();
			param.Add(new RequestParameters("type","daily"));
			Highscore body = ServerSesionManager.QueryScore ();
			StartCoroutine(mMobileServiceClient.InvokeApi<LeadearboardPostion, Highscore> ("GetUserLeadearboardPostion", param, Method.POST, body,onQueryDailyPostionCompleted));
			yield return new WaitForSeconds (300);
		}
	}

	private void onQueryDailyPostionCompleted(IRestResponse<LeadearboardPostion> response)
	{
		if (response.IsError == false)
		{
			// A reply with position 0 or a score of 0 or below is treated as not ranked and
			// ignored.
			if(response.Data.playerPos != 0 && response.Data.score >0 ){
				if (dailyPostion == -1) {
					dailyPostion = response.Data.playerPos;
					timeLastPopUpDisplayed = Time.realtimeSinceStartup;
				}else if (dailyPostion - (response.Data.playerPos)>3 
					&& Time.realtimeSinceStartup-timeLastPopUpDisplayed>600){
					dailyPostion = response.Data.playerPos;
					// The stored rank and the timer are updated even when the pop-up is skipped
					// during the bonus game scene.
					if(SceneManagerScript.mCurrentScene != "BonusGame"){
						leadeoardPlacePopUp.ShowRateModal (RewardsValue.DailyPrizes, response.Data.playerPos, "Daily Leaderboard", LeadearboardTable.DisplayedLeadearBoardType.Daily);
					}
					timeLastPopUpDisplayed = Time.realtimeSinceStartup;
				}
			}
		}
		else
		{
			Debug.Log(string.Format("Api Error Status:{0} Url: {1}", response.StatusCode, response.Url));
		}
	}

	void OpenLeadearboard(){
		// This stops every coroutine on this component, including the polling loop.
		StopAllCoroutines ();
	}

	void CloseLeadearboard(){
		StartCoroutine ("queryUserScores");
		// Resetting the timer keeps a pop-up from appearing within ten minutes of leaving the
		// leaderboard.
		timeLastPopUpDisplayed = Time.realtimeSinceStartup;
	}
}
