/*
 * On enable, immediately and then every 35 seconds, sets the Animator's "state" to a random value
 * and plays the ship sound unless muted; EndOfAnimation resets the state to 0 and stops the sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BackgroundShip : MonoBehaviour 
{
	private Animator mAnimator;
	public AudioSource SoundShip;
	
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
			
			// The integer overload excludes the maximum, so only 1 or 2.
			randomAnim = Random.Range(1,3);
			mAnimator.SetInteger("state",randomAnim);
			PlaySoundShip();
			
			yield return new WaitForSeconds(35f);
		}
	}
	
	void PlaySoundShip()
	{
		if(!SoundManager.MUTE)
			SoundShip.Play();
	}

	public void EndOfAnimation()
	{
		mAnimator.SetInteger("state", 0);
		SoundShip.Stop ();
	}
}
