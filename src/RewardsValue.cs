/*
 * Holds reward amounts: fixed constants, mystery reward fields that DailyRewardUpdate overwrites
 * before each message, and prize tables.
 */
using UnityEngine;

public class RewardsValue
{ 
    public const int InviteReward = 5000;
    public const int DailyReward = 10000;
    public const int RateGameReward = 100000;
    public const int ShareGameOnFacebook = 40000;
    public const int UpdateReward = 50000;
    public const int FirstFacebookLoginReward = 30000;



    /// <summary>
    /// Starting values only; each mystery reward replaces one of these.
    /// </summary>
    public static int MisteryRewardCoins = 30000;
    public static int MisteryRewardBombs = 5;
    public static int MisteryRewardHearts = 3;

    /// <summary>
    /// WelcomeRewardPannel indexes this by rewardDay, so its five entries cover days 0 to 4.
    /// </summary>
    public static int[] WelcomeRewardArray =new int[]{    30000, 40000, 50000, 70000,   90000};
    public static int[] DailyPrizes =        new int[]{   100000, 50000, 30000 }; // for first, second and third
    public static int[] WeeklyPrizes =       new int[]{   200000, 100000, 50000 }; // for first, second and third
    public static int[] AllTimePrizes =      new int[]{   400000, 200000, 100000 }; // for first, second and third
}
