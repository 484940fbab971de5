/*
 * Once a second, compares the clock with stored timestamps to drive two countdowns: a 24-hour
 * progressive daily reward and a 3-hour mystery reward. When a period has passed, it writes the
 * new timestamp through GameDataManager. It then opens WelcomeRewardPannel for days 0 to 4, or a
 * ModalAlert message after that and for mystery rewards. The loop runs in a coroutine, which Unity
 * stops when the object is disabled, so OnEnable restarts it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class DailyRewardUpdate : Singleton<DailyRewardUpdate>
{

    [SerializeField]
    WelcomeRewardPannel mDailyRewardPannel;

    DateTime currentSystemDate;
    public Text dailyRewardTimer;
    public Text misteryRewardTimer;

    /// <summary>
    /// Keeps two loops from running: on first activation OnEnable runs before Start and sees false,
    /// so only Start launches the loop, and later enables restart it from OnEnable.
    /// </summary>
    bool dailyRewardCheckedOnStart;
    int mMisteryRewardType;
    public int MisteryRewardType { get { return mMisteryRewardType; } }


    // Use this for initialization
    void Start()
    {
        if (!dailyRewardCheckedOnStart)
        {
            dailyRewardCheckedOnStart = true;
            StartCoroutine("UpdateDailyReward");
        }
    }

    void OnEnable()
    {
        if (dailyRewardCheckedOnStart)
        {
            StartCoroutine("UpdateDailyReward");
        }
    }

    IEnumerator UpdateDailyReward()
    {
        while (true)
        {
            // The wait comes first, so the first check happens one second after the loop starts.
            yield return new WaitForSeconds(1);
            // Rebuilds the current time without fractions of a second so differences are whole
            // seconds; the clock is read once so all parts come from the same moment.
            DateTime now = System.DateTime.Now;
            currentSystemDate = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);

            ///daily reward time
            {
               // Duration makes the gap positive even if the stored date lies in the future.
               TimeSpan dateDifference = currentSystemDate.Subtract(GameDataManager.GetProgresiveDailyReward().lastDailyRewardDate).Duration();
               // Shows the time left as the complement of each part of the gap, e.g. a gap of 5h
               // 20m 10s reads "18h 39m 49s".
               string dailyRewardFotNext24Hours = "" + (23 - dateDifference.Hours) + "h " + (59 - dateDifference.Minutes) + "m " + (59 - dateDifference.Seconds) + "s";
               dailyRewardTimer.text = dailyRewardFotNext24Hours;

               //update widow time
              mDailyRewardPannel.SetDailyRewardTime(dailyRewardFotNext24Hours);

               // Fires after a full day, or, while rewardDay is -1, once the seconds part of the
               // gap (not its total) exceeds 5.
               if (dateDifference.Days >= 1 || dateDifference.Hours >= 24 || (  (GameDataManager.GetProgresiveDailyReward().rewardDay == -1) && dateDifference.Seconds > 5)) 
                {
                    ProgresiveDailyReward dailyReward = GameDataManager.GetProgresiveDailyReward();
                    dailyReward.lastDailyRewardDate = currentSystemDate;
                    // Starting from -1, the first reward becomes day 0, matching index 0 of
                    // WelcomeRewardArray.
                    dailyReward.rewardDay++;
                    GameDataManager.SetProgresiveDailyReward(dailyReward);

                    // Values 0 to 4 match the five WelcomeRewardArray entries that the panel reads
                    // with rewardDay.
                    if (dailyReward.rewardDay < 5) // the prgresive reward will end at the 5 day, aferwards the reward will be 10 000 coins
                    {
                        mDailyRewardPannel.ShowDailyRewardPanel();
                    }
                    else
                    {
                        // here the reward has been collected for all the 5 progresive days
                        string dialogMessage = "Welcome Back!"  + "\n" + "Here is your reward: " +"<color=yellow>" + "\n" + RewardsValue.DailyReward + " coins!</color>";
                        Singleton<ModalAlert>.Instance.ShowModalMessage(dialogMessage, "Daily Reward", RewardsValue.DailyReward);
                    }
                }
            }


            //mystery reward time
            {
                // Measures the gap in the same way against the stored mystery date, with a 3-hour
                // period.
                TimeSpan dateDifferenceMystery = currentSystemDate.Subtract( Singleton<GameDataManager>.Instance.GetLastMisteryRewardSystemDateStored() ).Duration();
                // Counts down the 3-hour period: a gap of 1h 10m 0s shows "1h 49m 59s".
                misteryRewardTimer.text = "" + (2 - dateDifferenceMystery.Hours) + "h " + (59 - dateDifferenceMystery.Minutes) + "m " + (59 - dateDifferenceMystery.Seconds) + "s";

                if (dateDifferenceMystery.Days >= 1 || dateDifferenceMystery.Hours >= 3)
                {
                    // The integer overload returns 0 to 5, so coins (0–2) and bombs (3–5) each
                    // come up half the time.
                    mMisteryRewardType = UnityEngine.Random.Range(0, 6);

                    switch (mMisteryRewardType)
                    {
                        case 0:
                        case 1:
                        case 2:
                            {
                                // Writes the amount into the shared RewardsValue field before the
                                // message reads it; the exclusive upper bound gives 5000 to 29999.
                                RewardsValue.MisteryRewardCoins = UnityEngine.Random.Range(5000, 30000);
                                string dialogMessage2 = "Here is your mystery reward: " + "<color=yellow>" + "\n" + RewardsValue.MisteryRewardCoins + " coins!</color>";
                                Singleton<ModalAlert>.Instance.ShowModalMessage(dialogMessage2, "Mystery Reward", RewardsValue.MisteryRewardCoins);
                                break;
                            }


                        case 3:
                        case 4:
                        case 5:
                            { // big gift
                                // Bombs range from 1 to 4, because the upper bound is exclusive.
                                RewardsValue.MisteryRewardBombs = UnityEngine.Random.Range(1, 5);
                                string dialogMessage2 = "Here is your mystery reward: " + "<color=yellow>" + "\n" + RewardsValue.MisteryRewardBombs + " bombs!</color>";
                                Singleton<ModalAlert>.Instance.ShowModalMessage(dialogMessage2, "Mystery Reward", 0, 0, RewardsValue.MisteryRewardBombs);
                                break;
                            }
                        case 6:
                            {
                                RewardsValue.MisteryRewardHearts = 1;
                                string dialogMessage2 = "Here is your mystery reward: " + "<color=yellow>" + "\n" + RewardsValue.MisteryRewardHearts + " hearts!</color>";
                                Singleton<ModalAlert>.Instance.ShowModalMessage(dialogMessage2, "Mystery Reward",0,RewardsValue.MisteryRewardHearts,0);
                                break;
                            }

                    }


                    // Saving the new date restarts the 3-hour period, whichever case was chosen.
                    Singleton<GameDataManager>.Instance.SetLastMisteryRewardSystemDateStored( currentSystemDate);
                }
            }
        }
    }

   void OnGUI() { 
    }
}
