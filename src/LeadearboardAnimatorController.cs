/*
 * Hides this panel object, then announces that the leaderboard closed.
 */
using UnityEngine;

public class LeadearboardAnimatorController : MonoBehaviour
{
	private void DisablePannel()
	{
		base.gameObject.SetActive(false);
		EventManager.TriggerEvent(EventsInGame.CloseLeadearboard);
	}
}
