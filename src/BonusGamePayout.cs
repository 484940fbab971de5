using UnityEngine;

/// <summary>
/// The board of the treasure hunt: the multiplier on every step, the traps on them and where the
/// fish and the shark are. Each roll of the dice is decided here before the two swim, and every
/// multiplier the fish lands on pays its value times the bet per line onto the credits.
/// </summary>
public class BonusGamePayout : Singleton<BonusGamePayout>
{
	/// <summary>
	/// Bouth is a bomb planted on a jellyfish step; both go off when the fish lands there.
	/// </summary>
	public enum Traps {
		None,
		Bomb,
		Meduza,
		Bouth
	}

	private int[] multiplyersArray = { 1, 2, 3, 4, 5 };
	private int[] bigMultiplyersArray = { 20, 30, 40, 50 };

	private const int NrOfMeduzaTraps = 3;
	// The shark starts on step 0 and the fish on step 1, so jellyfish are put from step 2 on.
	private const int SharkStartPostion = 0;
	private const int FishStartPostion = 1;

	public int[] curBonusMultipliers;
	private Traps[] traps;
	private int betPerLine;

	private int curBigMultiplier;
	/// <summary>
	/// The final multiplier, one step past the last one.
	/// </summary>
	public int CurBigMultiplier {
		get { return curBigMultiplier; }
	}

	private int clownFishPosition;
	/// <summary>
	/// Goes up to the number of multipliers, which is the final multiplier's step.
	/// </summary>
	public int ClownFishPosition {
		get { return clownFishPosition; }
	}

	private int sharkPostion;
	/// <summary>
	/// Never past the last multiplier; equal to ClownFishPosition once the shark has caught the fish.
	/// </summary>
	public int SharkPostion {
		get { return sharkPostion; }
	}

	public int curentSesionWinAmount;
	public int CurentSesionWinAmount {
		get { return curentSesionWinAmount; }
	}

	private int lastCollectedMultiplier;

	private bool fishSkypsADiceRoll;
	/// <summary>
	/// Set when the fish lands on a trap, cleared by the roll it sits out or by a first aid.
	/// </summary>
	public bool FishSkypsADiceRoll {
		get { return fishSkypsADiceRoll; }
	}

	private bool sharkSkypsADiceRoll;
	/// <summary>
	/// Set when the shark lands on a bomb, cleared by the roll it sits out.
	/// </summary>
	public bool SharkSkypsADiceRoll {
		get { return sharkSkypsADiceRoll; }
	}

	private int fishDice;
	/// <summary>
	/// The fish's dice in the last roll, 1 to 6, or 0 when the fish sat the roll out.
	/// </summary>
	public int FishDice {
		get { return fishDice; }
	}

	private int sharkDice;
	/// <summary>
	/// The shark's dice in the last roll, 1 to 6, or 0 when the shark sat the roll out.
	/// </summary>
	public int SharkDice {
		get { return sharkDice; }
	}

	void OnEnable(){
		EventManager.StartListening (EventsInGame.ClownFishHealed, ClownFishHealed);
	}

	void OnDisable(){
		EventManager.StopListening (EventsInGame.ClownFishHealed, ClownFishHealed);
	}

	/// <summary>
	/// Starts a new hunt on a board of nrOfMultipliers steps: a multiplier for every step, the final
	/// multiplier, the jellyfish, both swimmers on their start steps and nothing won yet.
	/// </summary>
	public void GenerateBonusGameMultipliers(int nrOfMultipliers, int betPerLine){
		this.betPerLine = betPerLine;
		curBonusMultipliers = new int[nrOfMultipliers];
		for (int i = 0; i < nrOfMultipliers; i++) {
			curBonusMultipliers[i] = multiplyersArray[Random.Range(0, multiplyersArray.Length)];
		}
		curBigMultiplier = bigMultiplyersArray[Random.Range(0, bigMultiplyersArray.Length)];

		traps = new Traps[nrOfMultipliers];
		int meduzaTraps = Mathf.Min(NrOfMeduzaTraps, nrOfMultipliers - (FishStartPostion + 1));
		while (meduzaTraps > 0) {
			int postion = Random.Range(FishStartPostion + 1, nrOfMultipliers);
			if (traps[postion] == Traps.None) {
				traps[postion] = Traps.Meduza;
				meduzaTraps--;
			}
		}

		clownFishPosition = FishStartPostion;
		sharkPostion = SharkStartPostion;
		fishSkypsADiceRoll = false;
		sharkSkypsADiceRoll = false;
		fishDice = 0;
		sharkDice = 0;
		lastCollectedMultiplier = 0;
		curentSesionWinAmount = 0;
		// A win left from an earlier hunt would be reported again when the slot comes back.
		Singleton<GReelsController>.Instance.BonusGameWinAmount = 0;
	}

	/// <summary>
	/// One roll: the fish moves first and collects the multiplier it lands on; then the shark, which
	/// catches the fish when it reaches or passes the fish's step. A swimmer that must skip a roll
	/// gets no dice this time and is free again for the next one.
	/// </summary>
	public void RollTheDices(){
		if (fishSkypsADiceRoll) {
			fishDice = 0;
			fishSkypsADiceRoll = false;
		} else {
			fishDice = Random.Range(1, 7);
			// A trap the fish stood on went off when it landed there.
			traps[clownFishPosition] = Traps.None;
			clownFishPosition = Mathf.Min(clownFishPosition + fishDice, curBonusMultipliers.Length);
			if (IsFishOnTheLastMultiplier()) {
				CollectMultiplier(curBigMultiplier);
			} else {
				CollectMultiplier(curBonusMultipliers[clownFishPosition]);
				// A bomb, a jellyfish or both: the fish misses its next roll.
				if (traps[clownFishPosition] != Traps.None) {
					fishSkypsADiceRoll = true;
				}
			}
		}

		if (sharkSkypsADiceRoll) {
			sharkDice = 0;
			sharkSkypsADiceRoll = false;
		} else {
			sharkDice = Random.Range(1, 7);
			// Once the fish is on the final multiplier the hunt is won and the shark stays put.
			if (!IsFishOnTheLastMultiplier()) {
				sharkPostion = Mathf.Min(sharkPostion + sharkDice, curBonusMultipliers.Length - 1);
				if (sharkPostion >= clownFishPosition) {
					sharkPostion = clownFishPosition;
				} else if (traps[sharkPostion] == Traps.Bomb || traps[sharkPostion] == Traps.Bouth) {
					// Only bombs stop the shark; a jellyfish under the bomb stays.
					traps[sharkPostion] = (traps[sharkPostion] == Traps.Bouth) ? Traps.Meduza : Traps.None;
					sharkSkypsADiceRoll = true;
				}
			}
		}
	}

	private void CollectMultiplier(int multiplier){
		lastCollectedMultiplier = multiplier * betPerLine;
		curentSesionWinAmount += lastCollectedMultiplier;
		GameDataManager.ChangeCreditAmount(lastCollectedMultiplier, true);
		GameStatistics.CreditWon(lastCollectedMultiplier);
		StatisticsManager.addWonAmount(lastCollectedMultiplier);
		// The slot reports the hunt's win when it is shown again.
		Singleton<GReelsController>.Instance.BonusGameWinAmount = curentSesionWinAmount;
	}

	/// <summary>
	/// The coins of the last multiplier the fish collected: its value times the bet per line.
	/// </summary>
	public int GetLastCollectedMultiplier(){
		return lastCollectedMultiplier;
	}

	/// <summary>
	/// The final multiplier's step holds no trap.
	/// </summary>
	public Traps getTrapOnPostion(int postion){
		if (postion >= traps.Length) {
			return Traps.None;
		}
		return traps[postion];
	}

	public void setBombOnPostion(int postion){
		if (traps[postion] == Traps.Meduza) {
			traps[postion] = Traps.Bouth;
		} else {
			traps[postion] = Traps.Bomb;
		}
	}

	public bool IsSharkCachingFish(){
		return sharkPostion >= clownFishPosition;
	}

	public bool IsFishOnTheLastMultiplier(){
		return clownFishPosition >= curBonusMultipliers.Length;
	}

	/// <summary>
	/// A first aid cures the fish, so it rolls again next time.
	/// </summary>
	private void ClownFishHealed(){
		fishSkypsADiceRoll = false;
	}
}
