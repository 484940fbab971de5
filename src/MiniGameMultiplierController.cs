/*
 * Controls one multiplier tile on the bonus board. The tile can carry a jellyfish trap, a bomb
 * trap or both, tracked in multiplierTrap, and it reacts when the fish or shark enters its
 * trigger. PrepareMultiplierForCollect arms the trigger and records which mover is expected. When
 * the fish arrives, the tile plays its collect effects once and sets off any trap; the shark only
 * sets off bombs. In bomb-placing mode the tile acts as a button: flickering enables it, and a
 * release inside plants a bomb if the player has any, spending one and recording it in
 * BonusGamePayout.
 */
using UnityEngine;

public class MiniGameMultiplierController : GButton {
	
	public enum CollectedBy {
		None,
		Shark,
		Fish
	}
	public int MultiplierIndex;
	public BonusGamePayout.Traps multiplierTrap;
	GameObject meduzaTrap;
	GameObject bombTrap;
	TMPro.TextMeshPro  multiplierValue;
	/// <summary>
	/// Lazily fetches the first child TextMeshPro if Awake has not filled the field yet.
	/// </summary>
	public TMPro.TextMeshPro MultiplierValue {
		get {
			if(multiplierValue == null) {
				multiplierValue = GetComponentInChildren<TMPro.TextMeshPro>();
			}
			return multiplierValue;
		}
	}
	CollectedBy mCollectedBy;
    BoxCollider boxColider;
    BoxCollider passedMultiplierMarker;

    Animator animatrorMultipler;
	GameObject soapBuble;
	ParticleSystem[] mParticleSystems;
	bool multiplayerCollectedByFish;

    public SpriteRenderer buubleSpriteRenderer;

    public AudioSource SoundMultiplierCollected;
	public AudioSource SoundJellyHit;
    

    void Awake () {
		// get the multiplier value text
		multiplierValue = GetComponentInChildren<TMPro.TextMeshPro>();
        // get Multiplier Collider
        BoxCollider[] mulltiplierColliders = GetComponentsInChildren<BoxCollider>();
        // The first BoxCollider found is the tile's trigger and starts disabled; an optional
        // second one is kept as a marker. Awake expects at least one collider and one Animator
        // among the children.
        boxColider = mulltiplierColliders[0];
        boxColider.enabled = false;

        if(mulltiplierColliders.Length > 1){
            passedMultiplierMarker = mulltiplierColliders[1];
        }

        Animator[] animators = GetComponentsInChildren<Animator>();
        animatrorMultipler = animators[0];
        // The Animator stays disabled until SendMultiplierToCest, so the collect animation starts
        // only on collection.
        animatrorMultipler.enabled = false;
        // Get soap buble object
        mParticleSystems = GetComponentsInChildren<ParticleSystem>();
        Transform bubleTransform = transform.FindChild("Bubble");
        if(bubleTransform != null){
			soapBuble = bubleTransform.gameObject;
        }
	}
	public override void Start () {
		base.Start();
		SetButtonActive (false);
	}
	/// <summary>
	/// Must be called before the fish or shark reaches the tile: the collider is disabled until
	/// then, and mCollectedBy decides which tag OnTriggerEnter answers.
	/// </summary>
	public void PrepareMultiplierForCollect (CollectedBy collectedBy) {
		boxColider.enabled = true;
		mCollectedBy = collectedBy;
	}

	void SendMultiplierToCest () {
		animatrorMultipler.enabled = true;
        foreach (ParticleSystem ps in mParticleSystems)
        {
            ps.Play();
        }
		if(soapBuble != null){
			soapBuble.SetActive(false);
		}
        EventManager.TriggerEvent(EventsInGame.BonusGameWin);
        PlayMultiplierCollectedSound();
    }
	public void DisableTrap (BonusGamePayout.Traps trapType) {
		// Only jellyfish traps are handled here, by stopping their particle system; other trap
		// types are ignored.
		if(trapType == BonusGamePayout.Traps.Meduza) {
			if(meduzaTrap != null) {
				meduzaTrap.GetComponentInChildren<ParticleSystem> ().Stop ();
			}
		}
	}

    void PlayJellyHitSound() {
        // Both sound helpers skip playback while their clip is already playing, so a repeated hit
        // does not restart the sound.
        if (!SoundJellyHit.isPlaying && !SoundManager.MUTE){
            SoundJellyHit.Play();
        }
    }
    

    void PlayMultiplierCollectedSound() {
        if (!SoundMultiplierCollected.isPlaying && !SoundManager.MUTE)
        {
            SoundMultiplierCollected.Play();
        }
    }
    public void DestroyMult() {
        Destroy(multiplierValue.gameObject);
    }

    #region collision
    void OnTriggerEnter(Collider other) {
        if (mCollectedBy == CollectedBy.Fish)
        {
            if (other.tag == "BGFish")
            {
				// The flag makes the collect effects and the trap hit happen once, even if the
				// fish re-enters the trigger.
				if(!multiplayerCollectedByFish){
					multiplayerCollectedByFish = true;
                    
					SendMultiplierToCest();
                	// With a jellyfish present, a bomb on the same tile is also detonated, but
                	// only ClownFishHitJelly is raised. A bomb alone raises ClownFishHitBomb.
                	if(meduzaTrap != null)
					{
                    	if(bombTrap != null)
						{
							bombTrap.GetComponent<BombController>().DetonateBomb();
						}
						meduzaTrap.GetComponentInChildren<JellyFishController>().JelyFishPoisonedFish();
						// The trap state is reset to None after it hits the fish.
						multiplierTrap = BonusGamePayout.Traps.None;
						other.gameObject.GetComponent<ClownFish>().StartDyzziFish(true);
						other.gameObject.GetComponent<ClownFish>().PlayFishDizzySound();
						EventManager.TriggerEvent(EventsInGame.ClownFishHitJelly);
                        PlayJellyHitSound();
                    }
					else if(bombTrap != null)
					{
						bombTrap.GetComponent<BombController>().DetonateBomb();
						multiplierTrap = BonusGamePayout.Traps.None;
						other.gameObject.GetComponent<ClownFish>().StartDyzziFish(true);
						other.gameObject.GetComponent<ClownFish>().PlayFishDizzySound();
						EventManager.TriggerEvent(EventsInGame.ClownFishHitBomb);
					}
				}
            }
        } else if (mCollectedBy == CollectedBy.Shark)
        {
			if(other.tag == "BGShark" )
            {
				// The shark ignores jellyfish and reacts only to a bomb.
				if(bombTrap != null)
				{
					bombTrap.GetComponent<BombController>().DetonateBomb();
					multiplierTrap = BonusGamePayout.Traps.None;
					other.gameObject.GetComponent<Shark>().StartDyzziFish(true);
					other.gameObject.GetComponent<Shark>().PlayFishDizzySound();
					EventManager.TriggerEvent(EventsInGame.SharkHitBomb);
				}
            }
        }
    }

	public void flikerForBombPlacement (bool flicker) {
		// Tiles that already hold a bomb, alone or with a jellyfish, neither flicker nor become
		// pressable.
		if((multiplierTrap == BonusGamePayout.Traps.Bomb) || (multiplierTrap == BonusGamePayout.Traps.Bouth)){
			return;
		}
		if(flicker) {
			boxColider.enabled = true;
			SetButtonActive (true);
		}else{
			boxColider.enabled = false;
			SetButtonActive (false);
		}
	}

    public void SetMeduzaTrap()
    {
        GameObject trapGameObject = Instantiate(Singleton<BonusSceneController>.Instance.meduzaTrap);
		trapGameObject.transform.parent = transform;
        trapGameObject.SetActive(true);
        // The jellyfish and bomb sprites use different fixed local offsets, so both can sit on one
        // tile.
        trapGameObject.transform.localPosition = new Vector3(0.4f, 0.92f, 0);
		meduzaTrap = trapGameObject;
		multiplierTrap = BonusGamePayout.Traps.Meduza;
    }

	public void SetBombTrap() {
        GameObject trapGameObject = Instantiate(Singleton<BonusSceneController>.Instance.bombTrap);
		trapGameObject.transform.parent = transform;
        trapGameObject.SetActive(true);
        trapGameObject.transform.localPosition = new Vector3(-0.72f, -0.76f, 0);
		bombTrap = trapGameObject;
		// A bomb added on top of a jellyfish gives Bouth; otherwise the trap becomes Bomb.
		if(multiplierTrap == BonusGamePayout.Traps.Meduza) {
			multiplierTrap = BonusGamePayout.Traps.Bouth;
		} else {
			multiplierTrap = BonusGamePayout.Traps.Bomb;
		}
		
		// disable bomb button
		SetButtonActive (false);
		// The inactive sprite is tinted to (255, 81, 81) after the button is switched off.
		SpriteInactive ().GetComponent<SpriteRenderer>().color = new Color32(255, 81, 81, 255);

	}
	public override void OnEventReleased(bool pointerInsideButtonArea) {
        base.OnEventReleased(pointerInsideButtonArea);
        if (pointerInsideButtonArea)
        {
            // A bomb is planted only if stock remains and the tile has no bomb yet; with zero
            // stock, OutOfBombs is raised instead.
            if (GameDataManager.persData.NrOfBomsbs > 0 && multiplierTrap != BonusGamePayout.Traps.Bomb && multiplierTrap != BonusGamePayout.Traps.Bouth)
            {
                SetBombTrap();
                // The payout model records the bomb at MultiplierIndex, then the stock drops by
                // one and BombPlaced fires.
                Singleton<BonusGamePayout>.Instance.setBombOnPostion(MultiplierIndex);
                GameDataManager.persData.NrOfBomsbs = GameDataManager.persData.NrOfBomsbs - 1;
                EventManager.TriggerEvent(EventsInGame.BombPlaced);
            }else if(GameDataManager.persData.NrOfBomsbs == 0 && multiplierTrap != BonusGamePayout.Traps.Bomb && multiplierTrap != BonusGamePayout.Traps.Bouth){
                EventManager.TriggerEvent(EventsInGame.OutOfBombs);
            }
        }
    }
	#endregion collision
}
