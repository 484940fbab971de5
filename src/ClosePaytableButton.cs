/*
 * Closes the paytable on a release inside the button, or on the phone back event while the button
 * is active with its collider enabled.
 */
using UnityEngine;

public class ClosePaytableButton : GButton
{
	private void OnEnable()
	{
		EventManager.StartListening(EventsInGame.PhoneBackButtonPressed, new UnityEngine.Events.UnityAction(this.PhoneBackButtonPressed));
	}

	private void OnDisable()
	{
		EventManager.StopListening(EventsInGame.PhoneBackButtonPressed, new UnityEngine.Events.UnityAction(this.PhoneBackButtonPressed));
	}

	public override void OnEventReleased(bool pointerInsideButtonArea)
	{
		base.OnEventReleased(pointerInsideButtonArea);
		if (pointerInsideButtonArea)
		{
			this.closePaytableButton();
		}
	}

	/// <summary>
	/// Hides the panel, then raises PaytableClosed, which GameButtonSets answers by enabling the
	/// main screen buttons; the game banner returns only when both the last spin win and the bonus
	/// game win are zero.
	/// </summary>
	private void closePaytableButton()
	{
		Singleton<PytablePanel>.Instance.ShowPannel(false);
		EventManager.TriggerEvent(EventsInGame.PaytableClosed);
		if (GamesClasses.ReelsPayout.getLastSpinWinAmount() == 0 && Singleton<GReelsController>.Instance.BonusGameWinAmount == 0)
		{
			Singleton<AdmobGame>.Instance.ShowGameBanner();
		}
	}

	private void PhoneBackButtonPressed()
	{
		if (base.gameObject.activeInHierarchy && this.IsActive() && base.gameObject.GetComponent<BoxCollider2D>().enabled)
		{
			this.closePaytableButton();
		}
	}
}
