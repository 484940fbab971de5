/*
 * Starts and stops a particle effect, and plays a sound 1.15 seconds after each start unless the
 * sound is missing or SoundManager is muted.
 */
using UnityEngine;

public class BosnusSymbol : MonoBehaviour {

    public ParticleSystem mParticleSystem;
    public AudioSource SoundBonusSymbolPS;
    private void playParticleSystem()
    {
        mParticleSystem.Play();

        Invoke("PlaySoundBonusSymbolPS",1.15f);
    }

    private void stopParticleSystem()
    {
        mParticleSystem.Stop();
    }


    void PlaySoundBonusSymbolPS()
    {
        if (SoundBonusSymbolPS != null && !SoundManager.MUTE)
        {
            SoundBonusSymbolPS.Play();
        }
    }

}
