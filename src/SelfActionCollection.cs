/*
 * Deactivates or destroys its own GameObject after a delay, started on Start, on enable, or by a
 * call. The delay is secondsUntilBehaviour unless randomRange.y is above zero, in which case it is
 * a random float between x and y. A flag blocks a second timer while one runs. Disabling the
 * object stops its coroutines and clears the flag, so re-enabling starts afresh.
 */
using UnityEngine;
using System.Collections;

public class SelfActionCollection : MonoBehaviour {
	
	public enum BehaviourMode{
		DeactivateGameObject,
		DestroyGameObject,
		EnableGameObject,
	};
	public BehaviourMode mode;
	
	/// <summary>
	/// Guards against starting a second timer while one is pending; cleared when the timer
	/// finishes or the object is disabled, which stops the timer.
	/// </summary>
	bool hasBeeTriggered = false;
	public bool trigerOnStart = true;
	public bool trigerOnEnable = true;
	public float secondsUntilBehaviour = 1;
	public Vector2 randomRange = new Vector2(0, 0);
	
	public void StartDesiredBehaviur()
	{
		if(hasBeeTriggered)
			return;
		
		hasBeeTriggered = true;
		
		switch(mode)
		{
		case BehaviourMode.DeactivateGameObject:
			StartCoroutine(SelfDeactivateFunction());
			break;
			
		case BehaviourMode.DestroyGameObject:
			StartCoroutine(SelfDestroyFunction());
			break;
		}
	}
	
	public void StartDesiredBehaviur( BehaviourMode mode )
	{
		this.mode = mode;
		StartDesiredBehaviur();
	}
	
	/// <summary>
	/// On first activation, OnEnable runs before Start, so with both trigger flags set this call
	/// returns at the guard.
	/// </summary>
	void Start () {
		if(trigerOnStart)
			StartDesiredBehaviur();
	}

	void OnEnable(){
		if(trigerOnEnable)
			StartDesiredBehaviur();
	}

	void OnDisable(){
		hasBeeTriggered = false;
	}
	
	IEnumerator SelfDeactivateFunction()
	{
		// Example: randomRange (1, 3) waits anywhere from 1 to 3 seconds; (0, 0) uses
		// secondsUntilBehaviour.
		yield return new WaitForSeconds( randomRange.y > 0 ? Random.Range(randomRange.x, randomRange.y) : secondsUntilBehaviour);
		
		hasBeeTriggered = false;
		gameObject.SetActive(false);
	}
	
	
	IEnumerator SelfDestroyFunction()
	{
		yield return new WaitForSeconds( randomRange.y > 0 ? Random.Range(randomRange.x, randomRange.y) : secondsUntilBehaviour);
		
		hasBeeTriggered = false;
		Destroy(gameObject);
	}
	
	
	void Update () {
		
	}
}
