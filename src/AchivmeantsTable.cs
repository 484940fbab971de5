using UnityEngine;

/// <summary>
/// Asks for the player's achievements again whenever a tournament countdown ends, so the prizes of
/// the period that just closed are handed out without waiting for the next login.
/// </summary>
public class AchivmeantsTable : MonoBehaviour
{
	[SerializeField]
	private QueryPlayerRewards mQueryPlayerRewards;

	public void StartAchivments()
	{
		EventManager.StartListening(EventsInGame.ForceGetAchivmentsAndPlayerStats, GetAchivments);
	}

	private void OnDestroy()
	{
		EventManager.StopListening(EventsInGame.ForceGetAchivmentsAndPlayerStats, GetAchivments);
	}

	/// <summary>
	/// The event comes only after the player stats have arrived, which needs a login, so the client
	/// already has its user.
	/// </summary>
	private void GetAchivments()
	{
		mQueryPlayerRewards.intializaPlayerRewards(ServerSesionManager.Instance.getMobileServiceClient());
	}
}
