/*
 * On enable, immediately and then every 30 seconds, sets the Animator's "state" to a random 1, 2
 * or 3 and plays the seagull sound 2.5 seconds later unless SoundManager.MUTE is set;
 * EndOfAnimation resets the state to 0.
 */
using UnityEngine;
using System.Collections;

public class BackgroundSeagull : MonoBehaviour 
{
	private Animator mAnimator;
	public AudioSource SoundSeagull;

	void Awake()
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
			int randomAnim=0;

			randomAnim = Random.Range(1,4);
			mAnimator.SetInteger("state",randomAnim);
			PlaySoundSeagull();

			yield return new WaitForSeconds(30f);
		}
	}

	void PlaySoundSeagull()
	{
		if(!SoundManager.MUTE)
			SoundSeagull.PlayDelayed(2.5f);
	}

	public void EndOfAnimation()
	{
		mAnimator.SetInteger("state", 0);
	}

}
