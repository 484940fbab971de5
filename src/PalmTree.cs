using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Swings the leaves for five seconds whenever a spin starts.
/// </summary>
public class PalmTree : MonoBehaviour {

	Animator mAnimator;

	void OnEnable(){
		EventManager.StartListening(EventsInGame.SpinHasStarted, MoveLeaves);
	}

	void OnDisable()
	{
		EventManager.StopListening(EventsInGame.SpinHasStarted, MoveLeaves);
	}

	void Start () {
		mAnimator = gameObject.GetComponent<Animator>();
	}
	
	void MoveLeaves()
	{
		mAnimator.SetInteger("state", 1);
		// Each spin queues its own stop, so an earlier spin's stop can end a later swing early.
		Invoke("StopLeaves", 5);
	}

	void StopLeaves()
	{
		mAnimator.SetInteger("state", 0);
	}
}
