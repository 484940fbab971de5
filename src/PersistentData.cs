using System;

/// <summary>
/// The player's progress that GameDataManager keeps across restarts; a new one holds the values of
/// a new player.
/// </summary>
[Serializable]
public class PersistentData
{
	public int TotalCredit = 10000;

	// Bet per line and the lines played; the total bet of a spin is CurentBet * NrOfLines.
	public int CurentBet = 10;
	public int MaxBet = 50;
	public int NrOfLines = 15;
	public int FreeSpins = 0;

	// Power-ups of the bonus game; the bonus tutorial has the player plant a bomb.
	public int NrOfBomsbs = 3;
	public int NrOfFirstAids = 3;

	public bool IsMute = false;
	public bool FirstFacebookLogin = false;

	// Cached store prices, in Purchaser's product order.
	public string[] InAppPurchaseProductPrices = { "0.99", "0.99", "0.99", "0.99", "2.99" };

	public bool LockedScene2 = true;
	public bool LockedScene3 = true;
	public bool OppenedScene1 = false;
	public bool OppenedScene2 = false;
	public bool OppenedScene3 = false;

	// Indexed by (int)GameScenes for the three slots.
	public int[] CurrentLevelPerScene = { 1, 1, 1 };

	public int AppVersionStored = 0;
	public bool GameRatedOnStore = false;
	public bool BonusSceneTutorialShown = false;
	public DateTime LastMisteryRewardDate = DateTime.Now;
	public ProgresiveDailyReward DailyReward;

	// Experience gathered towards the next level, per slot like CurrentLevelPerScene
	// (ExperienceManager).
	public int[] CurrentExperiencePerScene = { 0, 0, 0 };

	public PersistentData()
	{
		// No reward given yet; the first one comes a few seconds after the game first starts.
		DailyReward.rewardDay = -1;
		DailyReward.lastDailyRewardDate = DateTime.Now;
	}
}
