/*
 * Turns wind effects on or off together: umbrellas, kite and girl parts only when assigned, the
 * snowstorm object always, and the wind sound on start unless muted.
 */
using UnityEngine;

public class WindEffects : MonoBehaviour
{
    public Umbrela umbrelaLeft;
    public Umbrela umbrelaRight;
    public GameObject girlWindyParts;
    public KiteScript mKiteScript;
    public GameObject snowStormPS;
    public AudioSource SoundWind;

	public void startWindEffects(bool start)
	{
		if( umbrelaLeft != null)
		{
			umbrelaLeft.StartWindyUmbrela(start);
		}
		if( umbrelaRight != null)
		{
			umbrelaRight.StartWindyUmbrela(start);
		}
		if(mKiteScript != null)
		{
            mKiteScript.StartWindy(start);
        }
		if( girlWindyParts != null)
		{
			girlWindyParts.SetActive(start);
		}

        // There is no null check here, so snowStormPS (and SoundWind when starting) must be
        // assigned.
        snowStormPS.SetActive(start);

        if(start)
            PlaySoundWind();

    }

    void PlaySoundWind() {
        if (!SoundManager.MUTE)
        {
            SoundWind.Play();
        }
    }
}
