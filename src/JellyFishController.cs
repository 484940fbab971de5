/*
 * On call, plays the particles and the landing animation, starts the bezier move with 3, and moves
 * the sprite to sorting layer BS_Mermaid at order -2.
 */
using UnityEngine;

public class JellyFishController : MonoBehaviour {

    ParticleSystem partSystem;
    Animator anim;
    JellyFishPoisonedFishBezier bezier;
    SpriteRenderer spr;

    void Awake()
    {
        partSystem = GetComponentInChildren<ParticleSystem>();
        anim = GetComponent<Animator>();
        bezier = GetComponent<JellyFishPoisonedFishBezier>();
        spr = GetComponent<SpriteRenderer>();
    }

    public void JelyFishPoisonedFish()
    {
        partSystem.Play();
        anim.Play("JellyFishLanded");
        bezier.StartMoving(3f);
        spr.sortingLayerName = "BS_Mermaid";
        spr.sortingOrder = -2;
    }
}
