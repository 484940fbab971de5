using System;
using UnityEngine;
using GamesClasses;

/// <summary>
/// Keeps the player's progress (persData) across restarts: loaded from PlayerPrefs when the game
/// starts, saved after each change made through its methods and when the game pauses, quits or
/// leaves the scene. The files also write persData fields directly; those are saved with the next
/// change or at pause and quit.
/// </summary>
public class GameDataManager : Singleton<GameDataManager>
{
	private const string PREFS_NAME = "GameData";

	private static PersistentData mPersData;

	/// <summary>
	/// The saved data; the first reader wakes the manager, which loads it.
	/// </summary>
	public static PersistentData persData
	{
		get
		{
			if (mPersData == null)
			{
				// Waking the manager loads the data and keeps it saved at pause and quit.
				GameDataManager manager = Instance;
				if (mPersData == null)
				{
					LoadGameData();
				}
			}
			return mPersData;
		}
	}

	public override void Awake()
	{
		base.Awake();
		if (mPersData == null)
		{
			LoadGameData();
		}
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		// Saved and dropped, so the next reader loads it again from the prefs.
		if (mPersData != null)
		{
			SaveGameData();
			mPersData = null;
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			SaveGameData();
		}
	}

	void OnApplicationQuit()
	{
		SaveGameData();
	}

	/// <summary>
	/// A new player starts with the values of a new PersistentData. The saved sound setting is put in
	/// force here.
	/// </summary>
	private static void LoadGameData()
	{
		mPersData = Save.GetData<PersistentData>(PREFS_NAME);
		if (mPersData == null)
		{
			mPersData = new PersistentData();
			// A new player has installed this version, not updated to it.
			mPersData.AppVersionStored = Singleton<AppVersionCheck>.Instance.GetCurrentAppVersion();
			SaveGameData();
		}
		SoundManager.setMuteFromGameDataManager(mPersData.IsMute);
	}

	private static void SaveGameData()
	{
		if (mPersData != null)
		{
			Save.SaveData<PersistentData>(mPersData, PREFS_NAME);
		}
	}

	public static int GetTotalCredit()
	{
		return persData.TotalCredit;
	}

	/// <summary>
	/// add true puts the amount on the credit (a reward, a win), false takes it off (a bet).
	/// </summary>
	public static void ChangeCreditAmount(int amount, bool add)
	{
		if (add)
		{
			persData.TotalCredit += amount;
		}
		else
		{
			persData.TotalCredit -= amount;
		}
		SaveGameData();
	}

	public static ProgresiveDailyReward GetProgresiveDailyReward()
	{
		return persData.DailyReward;
	}

	public static void SetProgresiveDailyReward(ProgresiveDailyReward dailyReward)
	{
		persData.DailyReward = dailyReward;
		SaveGameData();
	}

	public int GetAppVersionStored()
	{
		return persData.AppVersionStored;
	}

	public void SetAppVersionStored(int appVersion)
	{
		persData.AppVersionStored = appVersion;
		SaveGameData();
	}

	public bool IsGameRatedOnStore()
	{
		return persData.GameRatedOnStore;
	}

	public void SetGameRatedOnStore()
	{
		persData.GameRatedOnStore = true;
		SaveGameData();
	}

	public bool HasBonusSceneTutorialBeenShown()
	{
		return persData.BonusSceneTutorialShown;
	}

	public void SetBonusSceneTutorialShown()
	{
		persData.BonusSceneTutorialShown = true;
		SaveGameData();
	}

	public DateTime GetLastMisteryRewardSystemDateStored()
	{
		return persData.LastMisteryRewardDate;
	}

	public void SetLastMisteryRewardSystemDateStored(DateTime date)
	{
		persData.LastMisteryRewardDate = date;
		SaveGameData();
	}
}
