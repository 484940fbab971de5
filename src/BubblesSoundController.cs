/*
 * Plays the bubble sound every 4 seconds, starting 4 seconds after Start, and skips a play when
 * muted or when no source is set.
 */
using UnityEngine;
using System.Collections;

public class BubblesSoundController : MonoBehaviour
{
    public AudioSource SoundBubble;

	void Start () {
        StartCoroutine(PlayBubbleSound());
	}

    IEnumerator PlayBubbleSound(){
        while(true){
            yield return new WaitForSeconds(4f);
            PlaySoundBubble();
        }
    }

    void PlaySoundBubble(){
        if(SoundBubble != null && !SoundManager.MUTE){
            SoundBubble.Play();
        }
    }
}
