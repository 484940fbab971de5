using UnityEngine;

/// <summary>
/// The bomb planted on a multiplier step. It goes off once, under the fish or the shark, and is then
/// removed, so the step holds no bomb any more.
/// </summary>
public class BombController : MonoBehaviour {

	public AudioSource SoundBombExplosion;

	ParticleSystem explosionParticleSystem;
	SpriteRenderer spr;

	// Long enough for the explosion particles, which go with the bomb.
	private const float TimeUntilRemoved = 1.5f;

	void Awake () {
		explosionParticleSystem = GetComponentInChildren<ParticleSystem> ();
		spr = GetComponent<SpriteRenderer> ();
	}

	public void DetonateBomb () {
		spr.enabled = false;
		explosionParticleSystem.Play ();
		PlayBombExplosionSound ();
		Destroy (gameObject, TimeUntilRemoved);
	}

	void PlayBombExplosionSound () {
		if (SoundBombExplosion != null && !SoundManager.MUTE) {
			SoundBombExplosion.Play ();
		}
	}
}
