/*
 * Hides a hand hint: if it is active when stopped, it plays the Hide animation, stops its
 * particles and deactivates the object one second later.
 */
using UnityEngine;

public class HelperHand : MonoBehaviour
{
    ParticleSystem wavesparticles;
    Animator anim;


    private void Awake()
    {
        anim = gameObject.GetComponentInChildren<Animator>();
        wavesparticles = GetComponentInChildren<ParticleSystem>();
    }

    public void stopHelperHand()
    {
        if (isActiveAndEnabled)
        {

            anim.SetBool("Hide", true);

            wavesparticles.Stop();

            Invoke("DisbleObject", 1f);
        }
    }

    void DisbleObject()
    {
        gameObject.SetActive(false);
    }
}
