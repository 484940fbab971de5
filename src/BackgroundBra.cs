using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Swings the decoration for five seconds after each spin start.
/// </summary>
public class BackgroundBra : MonoBehaviour {

	private Animator mAnimator;

	private void OnEnable()
	{
		EventManager.StartListening(EventsInGame.SpinHasStarted, MoveBra);
	}

	private void OnDisable()
	{
		EventManager.StopListening(EventsInGame.SpinHasStarted, MoveBra);
	}

	void Start () {
		mAnimator = gameObject.GetComponent<Animator>();
	}

	void MoveBra()
	{
		mAnimator.SetInteger("state", 1);
		// A new spin within five seconds replaces the pending stop, so the swing lasts five seconds
		// from the latest spin.
		CancelInvoke("StopBra");
		Invoke("StopBra", 5);
	}

	void StopBra()
	{
		mAnimator.SetInteger("state", 0);
	}
}
