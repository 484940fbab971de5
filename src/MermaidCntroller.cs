/*
 * Drives the mermaid figure in the bonus scene: it caches the child Animator and hashes its
 * parameter and state names once in Awake, then switches the "State" integer or plays rise-up
 * states directly by hash. Blowing the dice hands the roll to BonusSceneController.RollTheDices
 * and starts particles and a wind sound. While the mermaid is enabled, both bonus-end events play
 * the game-over rise. Pressing tints every child sprite.
 */
using UnityEngine;

public class MermaidCntroller : MonoBehaviour {

	#region paramHashes
	Animator mermaidAnimator;
	int mermaidAnimator_MermaidRisesUp_Hash;
	int mermaidAnimator_MermaidRisesUpGameOver_Hash;
	int mermaidAnimator_StateId_Hash;
	#endregion paramHashes

	public ParticleSystem blowingDicesParticesSystem;
	public GameObject glowMermaid;
	public AudioSource SoundRollTheDiceWind;
    public AudioSource SoundMermaidRise;
	public Color pressedColor;
	public Color relessedColor;
	SpriteRenderer [] spriteRenderers;
	
	/// <summary>
	/// Awake runs before OnEnable, so the renderers, Animator and hashes are cached before any
	/// listener registered there can fire.
	/// </summary>
	void Awake () {
		spriteRenderers = gameObject.GetComponentsInChildren<SpriteRenderer>();
		mermaidAnimator = gameObject.GetComponentInChildren<Animator>();
		#region paramHashConvert
		mermaidAnimator_MermaidRisesUp_Hash = Animator.StringToHash("MermaidRisesUp");
		mermaidAnimator_MermaidRisesUpGameOver_Hash = Animator.StringToHash("MermaidRisesUpGameOver");
		mermaidAnimator_StateId_Hash = Animator.StringToHash("State");
		#endregion paramHashConvert
	}
	/// <summary>
	/// Listeners are paired with OnDisable, so a disabled mermaid stops reacting to the end-of-game
	/// events.
	/// </summary>
	void OnEnable() {
		EventManager.StartListening(EventsInGame.BonusGameEnded, ShowMermaidForGameOver);
		EventManager.StartListening(EventsInGame.BonusGameEndedBigWinWon, ShowMermaidForGameOver);
    }
	void OnDisable() {
		EventManager.StopListening(EventsInGame.BonusGameEnded, ShowMermaidForGameOver);
		EventManager.StopListening(EventsInGame.BonusGameEndedBigWinWon, ShowMermaidForGameOver);
	}
	/// <summary>
	/// The State integer picks the Animator's branch: 0 here, 1 in ShowMirmaidBlowingDices and 2
	/// for hiding.
	/// </summary>
	public void SendMarmaidToIdle () {
		mermaidAnimator.SetInteger (mermaidAnimator_StateId_Hash, 0);	
	}
	public void SendMarmaidToHide () {
		mermaidAnimator.SetInteger (mermaidAnimator_StateId_Hash, 2);	
	}
	public void ShowMirmaidBlowingDices (){
		// Enters the rise-up state directly by hash, then sets State to 1 for the Animator's
		// transitions to read.
		mermaidAnimator.Play (mermaidAnimator_MermaidRisesUp_Hash);
		mermaidAnimator.SetInteger (mermaidAnimator_StateId_Hash, 1);
		PlayMermaidRiseSound();
    }
	public void StartRollingDices () {
		Singleton<BonusSceneController>.Instance.RollTheDices ();
		blowingDicesParticesSystem.Play ();
		PlayRollTheDiceWindSound();
	}
	public void PlayRollTheDiceWindSound(){
		// Both sound helpers skip playback when no AudioSource is assigned or the global
		// SoundManager.MUTE flag is set.
		if(SoundRollTheDiceWind!=null && !SoundManager.MUTE){
			SoundRollTheDiceWind.Play();
        }
    }
    public void PlayMermaidRiseSound()
    {
        if (SoundMermaidRise != null && !SoundManager.MUTE)
        {
            SoundMermaidRise.Play();
        }
    }
	public void ShowMermaidForGameOver(){
		mermaidAnimator.Play( mermaidAnimator_MermaidRisesUpGameOver_Hash);
	}

	public void EnableGlow (bool enable) {
		glowMermaid.SetActive (enable);
	}

	/// <summary>
	/// Every child SpriteRenderer found in Awake gets the same color; no previous color is stored,
	/// so releasing sets relessedColor rather than restoring each sprite's own tint.
	/// </summary>
	public void MermaidPressed (bool pressed) {
		if (pressed) {
			foreach (SpriteRenderer r in spriteRenderers) {
				r.color = pressedColor;
			}
		} else {foreach (SpriteRenderer r in spriteRenderers) {
				r.color = relessedColor;
			}
		}
	}
}
