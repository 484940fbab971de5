/*
 * Quits the application when the phone back event arrives while this button is active and its
 * collider is enabled; listening follows OnEnable and OnDisable.
 */
using UnityEngine;

public class CloseGameButton : GButton
{
	private void OnEnable()
	{
		EventManager.StartListening(EventsInGame.PhoneBackButtonPressed, new UnityEngine.Events.UnityAction(this.PhoneBackButtonPressed));
	}

	private void OnDisable()
	{
		EventManager.StopListening(EventsInGame.PhoneBackButtonPressed, new UnityEngine.Events.UnityAction(this.PhoneBackButtonPressed));
	}

	private void PhoneBackButtonPressed()
	{
		if (base.gameObject.activeInHierarchy && this.IsActive() && base.gameObject.GetComponent<BoxCollider2D>().enabled)
		{
			UnityEngine.Application.Quit();
		}
	}
}
