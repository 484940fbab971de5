/*
 * Final multiplier pickup. On its first contact with a BGFish-tagged collider, it switches off its
 * first child box collider, enables its animator, plays a random collect sound and all child
 * particle systems, hides the flickering bubble, raises BonusGameWin, and raises
 * BonusGameEndedBigWinWon two seconds later.
 */
using UnityEngine;
using TMPro;

public class FinalMultiplierController : MonoBehaviour {
	public int MultiplierIndex;
	private TextMeshPro multiplierValue;
	private Animator animatrorMultipler;
	private GameObject soapBuble;
	private ParticleSystem[] mParticleSystems;
	public SpriteRenderer buubleSpriteRenderer;
	public AudioClip[] SoundFinalMultiplierCollectedClips;
	public AudioSource SoundFinalMultiplierCollected;
	/// <summary>
	/// Latch that stops repeated contacts from collecting the multiplier more than once.
	/// </summary>
	private bool multiplayerCollectedByFish;



	/// <summary>
	/// Looks up the text lazily, so the property works even when it is read before Awake has run.
	/// </summary>
	public TextMeshPro MultiplierValue{
		get {
						if (multiplierValue == null) {
								multiplierValue = GetComponentInChildren<TextMeshPro> ();
						}
						return multiplierValue;
				}
	}

	void Awake(){
		multiplierValue = GetComponentInChildren<TextMeshPro> ();
		Animator[] animetors = GetComponentsInChildren<Animator> ();
		// The first animator found in the hierarchy is kept disabled, so its animation only plays
		// once the multiplier is collected.
		animatrorMultipler = animetors [0];
		animatrorMultipler.enabled = false;
		mParticleSystems = GetComponentsInChildren<ParticleSystem> ();
		Transform buuble = transform.FindChild ("SoapBubleFlickering");
		if (buuble != null) {
						soapBuble = buuble.gameObject;
				}
	}



	private void PlayFinalMultiplierCollectedSound(){
		// The integer Range excludes its upper bound, so the index runs from 0 to Length-1.
		int soundToPlay = Random.Range (0, SoundFinalMultiplierCollectedClips.Length);
		SoundFinalMultiplierCollected.clip = SoundFinalMultiplierCollectedClips [soundToPlay];
		// Nothing is played while an earlier clip is still playing or while sound is muted.
		if ((SoundFinalMultiplierCollected.isPlaying == false) && (SoundManager.MUTE == false)) {
			SoundFinalMultiplierCollected.Play ();
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "BGFish" && !multiplayerCollectedByFish) {
			multiplayerCollectedByFish = true;
			BoxCollider[] coliders = GetComponentsInChildren<BoxCollider>();
			coliders[0].enabled = false;
			SendMultiplierToCest();
			Invoke("TriggerBonusGameEndedBigWinWon", 2.0f);
		}
	}

	public void DestroyMult()
	{
		Destroy(multiplierValue.gameObject);
	}

	private void TriggerBonusGameEndedBigWinWon(){
		EventManager.TriggerEvent(EventsInGame.BonusGameEndedBigWinWon);
	}

	private void SendMultiplierToCest()
	{
		animatrorMultipler.enabled = true;
		PlayFinalMultiplierCollectedSound ();
		foreach (ParticleSystem ps in mParticleSystems) {
						ps.Play ();
				}
		if (soapBuble != null) {
			soapBuble.SetActive (false);
		}
		EventManager.TriggerEvent (EventsInGame.BonusGameWin);
	}
}
