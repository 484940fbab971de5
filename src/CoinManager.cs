using UnityEngine;

/// <summary>
/// The credits side of a spin: takes the bet of the played lines, or a free spin, when a spin
/// starts, and puts wins and rewards on the credits.
/// </summary>
public class CoinManager : Singleton<CoinManager>
{
	/// <summary>
	/// Seconds a change of the coins is shown over; the experience bottle rises in the same time.
	/// </summary>
	public static float mTimeUpdateCoins = 2f;

	private int lastWinAmount;

	/// <summary>
	/// Pays for a spin: a free spin first, else CurentBet * NrOfLines coins. False, taking nothing,
	/// when the credits are fewer than that bet.
	/// </summary>
	public bool GetCoinForSpin()
	{
		if (GameDataManager.persData.FreeSpins > 0)
		{
			GameDataManager.persData.FreeSpins--;
			return true;
		}

		int spinBet = GameDataManager.persData.CurentBet * GameDataManager.persData.NrOfLines;
		if (GameDataManager.GetTotalCredit() < spinBet)
		{
			return false;
		}

		GameDataManager.ChangeCreditAmount(spinBet, false);
		GameStatistics.CreditUsed(spinBet);
		StatisticsManager.addBetAmount(spinBet);
		return true;
	}

	/// <summary>
	/// Puts a spin's win on the credits; it is the last win from then on.
	/// </summary>
	public void AddWinCoin(int winAmount)
	{
		lastWinAmount = winAmount;
		GameDataManager.ChangeCreditAmount(winAmount, true);
		GameStatistics.CreditWon(winAmount);
		StatisticsManager.addWonAmount(winAmount);
	}

	void OnEnable()
	{
		EventManager.StartListening(EventsInGame.StartDoubleGame, StartDoubleGame);
		EventManager.StartListening(EventsInGame.DoubleGameCollected, DoubleGameCollected);
		EventManager.StartListening(EventsInGame.DoubleGameEndedYouWon, DoubleGameEndedYouWon);
	}

	void OnDisable()
	{
		EventManager.StopListening(EventsInGame.StartDoubleGame, StartDoubleGame);
		EventManager.StopListening(EventsInGame.DoubleGameCollected, DoubleGameCollected);
		EventManager.StopListening(EventsInGame.DoubleGameEndedYouWon, DoubleGameEndedYouWon);
	}

	/// <summary>
	/// The win of the last spin is the double game's stake: it leaves the credits when the game
	/// starts and comes back when it is collected, or as the wheel's win; a lost wheel keeps it.
	/// </summary>
	private void StartDoubleGame()
	{
		GameDataManager.ChangeCreditAmount(GamesClasses.ReelsPayout.getLastSpinWinAmount(), false);
	}

	private void DoubleGameCollected()
	{
		GameDataManager.ChangeCreditAmount(Singleton<WheelOfFortunePayout>.Instance.getGambleAmount(), true);
	}

	private void DoubleGameEndedYouWon()
	{
		GameDataManager.ChangeCreditAmount(Singleton<WheelOfFortunePayout>.Instance.CurentSesionWinAmount, true);
	}

	public void AddRewardsWins(int rewardAmount)
	{
		GameDataManager.ChangeCreditAmount(rewardAmount, true);
	}

	public int getLastWinAmount()
	{
		return lastWinAmount;
	}
}
