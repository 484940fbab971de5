using UnityEngine;
using Unity3dAzure.AppServices;

/// <summary>
/// Writes the player's scores to the Highscores table whenever StatisticsManager counts a win: the
/// scores the server last answered plus the coins won since then.
/// </summary>
public class UpdatePlayerScore : MonoBehaviour
{
	/// <summary>
	/// The player's row as the server last answered it; null until GerLeadearboardPrizesAndPlayerStats
	/// gets its first answer.
	/// </summary>
	public static Highscore lastDisplayedScore;

	private MobileServiceTable<Highscore> _table;

	/// <summary>
	/// One update at a time; wins counted meanwhile stay in StatisticsManager and go with the next one.
	/// </summary>
	private bool _isUpdating;

	void OnEnable(){
		EventManager.StartListening (EventsInGame.UpdatePlayerScore, SendPlayerScore);
	}

	void OnDisable(){
		EventManager.StopListening (EventsInGame.UpdatePlayerScore, SendPlayerScore);
	}

	public void startUpdatePlayerScore(MobileServiceClient mobileServiceClient){
		_table = mobileServiceClient.GetTable<Highscore> ("Highscores");
	}

	/// <summary>
	/// Does nothing before login and before the server's scores are known; the wins are then sent by
	/// GerLeadearboardPrizesAndPlayerStats.
	/// </summary>
	private void SendPlayerScore(){
		if (_table == null || lastDisplayedScore == null || _isUpdating)
			return;
		// InserScore carries the coins won since the last answer in all three scores.
		Highscore won = ServerSesionManager.InserScore ();
		Highscore score = new Highscore {
			id = won.id,
			username = won.username,
			dailyScore = lastDisplayedScore.dailyScore + won.dailyScore,
			wealyScore = lastDisplayedScore.wealyScore + won.wealyScore,
			allTimeScore = lastDisplayedScore.allTimeScore + won.allTimeScore
		};
		_isUpdating = true;
		StartCoroutine (_table.Update<Highscore> (score, OnUpdateCompleted));
	}

	private void OnUpdateCompleted(IRestResponse<Highscore> response)
	{
		_isUpdating = false;
		if (response.IsError == false)
		{
			lastDisplayedScore = response.Data;
			// The sent coins are now in the server's scores.
			StatisticsManager.ballanceWinAmount ();
		}
		else
		{
			Debug.Log(string.Format("Update Error Status:{0} Url: {1}", response.StatusCode, response.Url));
		}
	}
}
