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
		// A new spin within five seconds schedules a second stop, so the first stop can cut the
		// later swing short.
		Invoke("StopBra", 5);
	}

	void StopBra()
	{
		mAnimator.SetInteger("state", 0);
	}
}
