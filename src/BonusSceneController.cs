using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the treasure hunt board: sets the multipliers and jellyfish at the start, and on every roll
/// throws the dice, then sends the fish and after it the shark to the steps BonusGamePayout decided.
/// When both have arrived and the collect animations are over it raises CollectAnimationsFinihed,
/// unless the shark caught the fish or the fish reached the final multiplier.
/// </summary>
public class BonusSceneController : Singleton<BonusSceneController>
{
	public MiniGameMultiplierController[] mMiniGameMultipiers;
	public FinalMultiplierController mFinalMultiplier;
	public ClownFish fishController;
	public Shark sharkController;

	/// <summary>
	/// Trap prefabs that MiniGameMultiplierController copies onto its step.
	/// </summary>
	public GameObject meduzaTrap;
	public GameObject bombTrap;

	/// <summary>
	/// Where the mermaid blows the dice from; each dice flies to where it rests beside its swimmer.
	/// </summary>
	public Transform dicesStartPosition;

	/// <summary>
	/// Set by the roll button; cleared here when the roll is over. The camera follows the fish only
	/// while it is set.
	/// </summary>
	[HideInInspector]
	public bool rollInProgress;

	public const float TIME_DICE_FLIGHT = 1f;
	public const float TIME_DICE_ROTATION = 1.5f;
	// The dice slerp to their face for about half a second after they stop rotating.
	public const float TIME_DICE_SETTLE = 0.5f;
	public const float TIME_PER_STEP = 0.5f;
	public const float TIME_COLLECT_ANIMATIONS = 1.5f;

	/// <summary>
	/// While the tutorial is on, play holds after the dice until its panel is tapped.
	/// </summary>
	private bool waitingForTutorial;
	private bool firstMultiplierCollected;

	void Start () {
		BonusGamePayout payout = Singleton<BonusGamePayout>.Instance;
		payout.GenerateBonusGameMultipliers (mMiniGameMultipiers.Length, GameDataManager.persData.CurentBet);
		for (int i = 0; i < mMiniGameMultipiers.Length; i++) {
			mMiniGameMultipiers[i].MultiplierValue.text = "x" + payout.curBonusMultipliers[i];
			if (payout.getTrapOnPostion (i) == BonusGamePayout.Traps.Meduza) {
				mMiniGameMultipiers[i].SetMeduzaTrap ();
			}
		}
		mFinalMultiplier.MultiplierValue.text = "x" + payout.CurBigMultiplier;
	}

	/// <summary>
	/// Called when the mermaid blows the dice.
	/// </summary>
	public void RollTheDices () {
		StartCoroutine (rollTheDices ());
	}

	IEnumerator rollTheDices () {
		BonusGamePayout payout = Singleton<BonusGamePayout>.Instance;
		int fishStartPostion = payout.ClownFishPosition;
		payout.RollTheDices ();

		// A swimmer that sits the roll out keeps its frozen dice.
		if (payout.FishDice > 0) {
			ThrowDice (fishController.fishDice, payout.FishDice);
		}
		if (payout.SharkDice > 0) {
			ThrowDice (sharkController.sharkDice, payout.SharkDice);
		}
		yield return new WaitForSeconds (TIME_DICE_ROTATION + TIME_DICE_SETTLE);
		EventManager.TriggerEvent (EventsInGame.DiceTrown);

		if (BonusTutorialController.IsTutorialOn) {
			waitingForTutorial = true;
			while (waitingForTutorial) {
				yield return null;
			}
		}

		if (payout.FishDice > 0) {
			if (!payout.IsFishOnTheLastMultiplier ()) {
				mMiniGameMultipiers[payout.ClownFishPosition].PrepareMultiplierForCollect (MiniGameMultiplierController.CollectedBy.Fish);
			}
			fishController.ShowStepsCounter (payout.FishDice);
			fishController.EnableFishBoxCollider ();
			fishController.sendFishToNewPostion (payout.FishDice, payout.FishDice * TIME_PER_STEP);
			yield return new WaitForSeconds (payout.FishDice * TIME_PER_STEP);
			// The jellyfish the fish swam over are behind it now; bombs stay, for the shark.
			for (int i = fishStartPostion + 1; i < payout.ClownFishPosition && i < mMiniGameMultipiers.Length; i++) {
				DisableTrap (i, payout.getTrapOnPostion (i));
			}

			if (payout.IsFishOnTheLastMultiplier ()) {
				// FinalMultiplierController ends the hunt with BonusGameEndedBigWinWon.
				yield return new WaitForSeconds (TIME_COLLECT_ANIMATIONS);
				mFinalMultiplier.DestroyMult ();
				yield break;
			}
		}

		if (payout.SharkDice > 0) {
			// Reaching the fish is a bite, so the step is not armed for the shark then.
			if (!payout.IsSharkCachingFish ()) {
				mMiniGameMultipiers[payout.SharkPostion].PrepareMultiplierForCollect (MiniGameMultiplierController.CollectedBy.Shark);
			}
			sharkController.ShowStepsCounter (payout.SharkDice);
			sharkController.EnableFishBoxCollider ();
			sharkController.sendFishToNewPostion (payout.SharkDice, payout.SharkDice * TIME_PER_STEP);
			yield return new WaitForSeconds (payout.SharkDice * TIME_PER_STEP);

			if (payout.IsSharkCachingFish ()) {
				// ClownFish ends the hunt with BonusGameEnded when the shark reaches it.
				yield break;
			}
		}

		yield return new WaitForSeconds (TIME_COLLECT_ANIMATIONS);
		if (payout.FishDice > 0) {
			mMiniGameMultipiers[payout.ClownFishPosition].DestroyMult ();
		} else {
			// The fish has sat its roll out.
			fishController.StartDyzziFish (false);
		}
		if (payout.SharkDice == 0) {
			sharkController.StartDyzziFish (false);
		}

		rollInProgress = false;
		if (!firstMultiplierCollected) {
			firstMultiplierCollected = true;
			EventManager.TriggerEvent (EventsInGame.FirstMultiplierCollected);
			// The tutorial goes on from its panels here and unlocks the roll button itself.
			if (BonusTutorialController.IsTutorialOn) {
				yield break;
			}
		}
		EventManager.TriggerEvent (EventsInGame.CollectAnimationsFinihed);
	}

	private void ThrowDice (DiceRotation dice, int faceNr) {
		// DiceMoverScript removes itself when the flight ends, so every throw adds a new one.
		dice.gameObject.AddComponent<DiceMoverScript> ().StartMoving (dicesStartPosition.position, dice.transform.position, TIME_DICE_FLIGHT);
		dice.StartRotation (TIME_DICE_ROTATION, faceNr);
	}

	/// <summary>
	/// Only a jellyfish has something to stop; with a bomb on its step it is recorded as Bouth.
	/// </summary>
	private void DisableTrap (int postion, BonusGamePayout.Traps trap) {
		if (trap == BonusGamePayout.Traps.Bouth) {
			trap = BonusGamePayout.Traps.Meduza;
		}
		mMiniGameMultipiers[postion].DisableTrap (trap);
	}

	public void ResumeAfterDiceTrow () {
		waitingForTutorial = false;
	}

	/// <summary>
	/// The steps a bomb can still slow the shark on flicker as buttons: those ahead of the shark,
	/// except the fish's own step.
	/// </summary>
	public void BombPowerUpEnabed () {
		BonusGamePayout payout = Singleton<BonusGamePayout>.Instance;
		for (int i = payout.SharkPostion + 1; i < mMiniGameMultipiers.Length; i++) {
			if (i != payout.ClownFishPosition) {
				mMiniGameMultipiers[i].flikerForBombPlacement (true);
			}
		}
	}

	public void BombPowerUpDisabled () {
		for (int i = 0; i < mMiniGameMultipiers.Length; i++) {
			mMiniGameMultipiers[i].flikerForBombPlacement (false);
		}
	}
}
