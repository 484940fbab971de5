using System;

/// <summary>
/// The five-day welcome reward: the day reached and when it was last given. rewardDay is -1 until
/// the first reward, then the index of the day's amount in RewardsValue.WelcomeRewardArray.
/// </summary>
[Serializable]
public struct ProgresiveDailyReward
{
	public DateTime lastDailyRewardDate;
	public int rewardDay;
}
