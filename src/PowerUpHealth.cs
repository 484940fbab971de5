/*
 * Heal power-up button. It becomes active when the fish hits a bomb or jellyfish trap while the
 * shark is not catching it and first-aid charges remain. A release inside the active button spends
 * one charge, raises ClownFishHealed, sends hearts to the fish and deactivates the button. It also
 * keeps the charge labels current after purchases and when the purchase panel opens or closes.
 */
using UnityEngine;
using TMPro;

public class PowerUpHealth : GButton {
	/// <summary>
	/// Every TextMeshPro child shows the charge count.
	/// </summary>
	private TextMeshPro[] nrOfPowerUps;
	public ParticleSystem enabledParticlueSistem;
	public ClownFish mClownFish;
	public HelperHand mHelperHand;
	public AudioSource SoundMermaidKiss;
	public GameObject mHeartsStartPos;
	public SendParticleSystemToObject sendHeartsScript;

	void Awake () {
		nrOfPowerUps = GetComponentsInChildren<TextMeshPro> ();
		// The hand starts hidden; ShowPointingHand(true) brings it back.
		mHelperHand.gameObject.SetActive (false);
	}

	public override void Start(){
		base.Start ();
		updatePowerUpsNumber ();
		SetButtonActive (false);

	}

	void OnEnable(){
		EventManager.StartListening (EventsInGame.RollTheDiceButtonPressed, RollTheDiceButtonPressed);
		EventManager.StartListening (EventsInGame.ClownFishHitBomb, FishHitTrap);
		EventManager.StartListening (EventsInGame.ClownFishHitJelly, FishHitTrap);
		EventManager.StartListening (EventsInGame.InAppHeartsPurchased, updatePowerUpsNumber);
		EventManager.StartListening(EventsInGame.InAppPurchasePanelOpened, InAppPurchasePanelOpened);
		EventManager.StartListening(EventsInGame.InAppPurchasePanelClosed, InAppPurchasePanelClosed);
	}

	void OnDisable(){
		EventManager.StopListening (EventsInGame.RollTheDiceButtonPressed, RollTheDiceButtonPressed);
		EventManager.StopListening (EventsInGame.ClownFishHitBomb, FishHitTrap);
		EventManager.StopListening (EventsInGame.ClownFishHitJelly, FishHitTrap);
		EventManager.StopListening (EventsInGame.InAppHeartsPurchased, updatePowerUpsNumber);
		EventManager.StopListening(EventsInGame.InAppPurchasePanelOpened, InAppPurchasePanelOpened);
		EventManager.StopListening(EventsInGame.InAppPurchasePanelClosed, InAppPurchasePanelClosed);
	}

	public override void OnEventReleased (bool pointerInsideButtonArea)
	{
		// An inactive button ignores releases completely, including the base handling.
		if (_isActive) {
			base.OnEventReleased (pointerInsideButtonArea);
			if (pointerInsideButtonArea) {
				if (GameDataManager.persData.NrOfFirstAids > 0) {
					// The event is raised before the charge is spent; ClownFish clears dizziness
					// two seconds after it arrives.
					EventManager.TriggerEvent (EventsInGame.ClownFishHealed);
					GameDataManager.persData.NrOfFirstAids--;
					sendHeartsScript.sendHeartsToFish(mHeartsStartPos.transform.position, BonusSceneController.Instance.fishController.transform.position, 2.3f, 0.2f);
					updatePowerUpsNumber ();
					SetButtonActive (false);
					ShowPointingHand (false);
					PlaySoundMermaidKiss ();
				}
			}
		}
	}

	private void PlaySoundMermaidKiss(){
		if((SoundMermaidKiss != null) && (SoundManager.MUTE == false)){
			SoundMermaidKiss.Play ();
		}
	}

	private void updatePowerUpsNumber(){
		// Zero charges show an upper-case X0 and deactivate the button; otherwise a lower-case x
		// and the count are shown. The button and particle calls sit inside the loops, so with no
		// labels neither runs.
		if (GameDataManager.persData.NrOfFirstAids == 0) {
						for (int i = 0; i < nrOfPowerUps.Length; i++) {
								nrOfPowerUps [i].text = "X0";
								SetButtonActive (false);
								enabledParticlueSistem.Stop ();
						}
				} else {
						for (int i = 0; i < nrOfPowerUps.Length; i++) {
								nrOfPowerUps [i].text = "x" + GameDataManager.persData.NrOfFirstAids;
								enabledParticlueSistem.Play ();
						}
				}
	}

	private void RollTheDiceButtonPressed(){
		SetButtonActive (false);
		ShowPointingHand (false);
	}

	private void FishHitTrap(){
		if ((Singleton<BonusGamePayout> .Instance.IsSharkCachingFish () == false) &&
		    (GameDataManager.persData.NrOfFirstAids > 0)) {
			SetButtonActive (true);
		}
	}

	private void InAppPurchasePanelOpened(){
		ShowPointingHand (false);
		// Opening the panel activates the button whatever the charge count is, and stops the
		// highlight particles.
		SetButtonActive (true);
		enabledParticlueSistem.Stop();
	}

	private void InAppPurchasePanelClosed(){
		// After the panel closes, the button stays active only when charges remain and
		// FishSkypsADiceRoll is true.
		if(GameDataManager.persData.NrOfFirstAids > 0 && Singleton<BonusGamePayout>.Instance.FishSkypsADiceRoll){
			SetButtonActive(true);
		}else{
			SetButtonActive(false);
		}
	}

	public void ShowPointingHand(bool show){
		if (show == true) {
			mHelperHand.gameObject.SetActive(true);
		} else {
			// Hiding goes through stopHelperHand instead of deactivating the hand's object.
			mHelperHand.stopHelperHand();
		}
	}
}
