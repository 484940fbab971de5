/*
 * While enabled, waits 37 seconds, then sets the Animator's "state" to a random 1, 2 or 3,
 * repeating forever; EndOfAnimation sets it back to 0.
 */
using UnityEngine;
using System.Collections;

public class BackgroundAirBalloon : MonoBehaviour 
{
	Animator mAnimator;

	void Awake () 
	{
		mAnimator = gameObject.GetComponent<Animator>();
	}

	void OnEnable()
	{
		StartCoroutine(ChangeAnimation());
	}

	IEnumerator ChangeAnimation()
	{
		while(true)
		{
			yield return new WaitForSeconds(37f);

			int randomAnim=0;
			randomAnim = Random.Range(1,4);
			mAnimator.SetInteger("state",randomAnim);
		}
	}

	public void EndOfAnimation()
	{
		mAnimator.SetInteger("state", 0);
	}
}
