using System.Collections;
using UnityEngine;

/// <summary>
/// Experience and levels per slot. Every spin earns the slot chosen from the menu as much
/// experience as its bet (CurentBet * NrOfLines); a full level raises that slot's level and
/// persData.MaxBet. Reaching the slot's last level unlocks the next slot: CurrentGameScene moves on
/// to it and the game goes back to the main menu, where the new slot is shown unlocked.
/// </summary>
public class ExperienceManager : Singleton<ExperienceManager>
{
	/// <summary>
	/// What the last experience came from; the bottle lets starfish fall for all but a spin win.
	/// </summary>
	public static EventsRewardedType mCurrentEventRewardedType;

	// Kept apart from the object, which a scene load may replace: SceneManagerScript sets them just
	// before it loads a slot.
	private static GameScenes currentGameScene = GameScenes.BeachLevel;
	private static GameScenes chosenFromMenuScene = GameScenes.BeachLevel;

	/// <summary>
	/// Level to reach in each slot, by (int)GameScenes, to unlock the next one; the last slot
	/// unlocks none.
	/// </summary>
	private int[] maxLevelPerScene = { 10, 20, 30 };

	/// <summary>
	/// A level asks for this much experience times the level: 1000 from level 1 to 2, 2000 from 2
	/// to 3.
	/// </summary>
	private const int EXPERIENCE_PER_LEVEL = 1000;

	private const int MAX_BET_INCREASE_PER_LEVEL = 10;

	/// <summary>
	/// The bottle's promotion (ExperienceBootleScale.ResetLevelPropertiesAtScenePromote) lasts 1 +
	/// 2 + 3 seconds before the main menu opens.
	/// </summary>
	private const float TIME_OPEN_MENU_AFTER_PROMOTE = 6f;

	/// <summary>
	/// The slot the player's progress is at: the one opened from the menu, or the one a promotion
	/// has just unlocked.
	/// </summary>
	public GameScenes CurrentGameScene
	{
		get
		{
			return currentGameScene;
		}
		set
		{
			currentGameScene = value;
		}
	}

	/// <summary>
	/// The slot being played, as opened from the menu.
	/// </summary>
	public GameScenes ChosenFromMenuScene
	{
		get
		{
			return chosenFromMenuScene;
		}
		set
		{
			chosenFromMenuScene = value;
		}
	}

	void OnEnable()
	{
		EventManager.StartListening(EventsInGame.SpinHasEnded, SpinHasEnded);
	}

	void OnDisable()
	{
		EventManager.StopListening(EventsInGame.SpinHasEnded, SpinHasEnded);
	}

	public int getMaxLevelPerScene(int scene)
	{
		return maxLevelPerScene[scene];
	}

	public int GetCurentLevelPerChosenScene()
	{
		return GameDataManager.persData.CurrentLevelPerScene[(int)ChosenFromMenuScene];
	}

	public int GetCurentLevelPerScene()
	{
		return GameDataManager.persData.CurrentLevelPerScene[(int)CurrentGameScene];
	}

	/// <summary>
	/// How full the chosen slot's current level is, from 0 to 1.
	/// </summary>
	public float GetCurentExperienceProcent()
	{
		int scene = (int)ChosenFromMenuScene;
		return (float)GameDataManager.persData.CurrentExperiencePerScene[scene] / GetLevelExperience(GameDataManager.persData.CurrentLevelPerScene[scene]);
	}

	private int GetLevelExperience(int level)
	{
		return EXPERIENCE_PER_LEVEL * level;
	}

	/// <summary>
	/// Runs after the spin's payout, so the last spin win is known.
	/// </summary>
	private void SpinHasEnded()
	{
		if (GamesClasses.ReelsPayout.getLastSpinWinAmount() > 0)
		{
			mCurrentEventRewardedType = EventsRewardedType.SpinYesWin;
		}
		else
		{
			mCurrentEventRewardedType = EventsRewardedType.SpinNoWin;
		}
		AddExperience(GameDataManager.persData.CurentBet * GameDataManager.persData.NrOfLines);
	}

	private void AddExperience(int experience)
	{
		PersistentData persData = GameDataManager.persData;
		int scene = (int)ChosenFromMenuScene;
		bool promoteToNextScene = false;

		persData.CurrentExperiencePerScene[scene] += experience;
		// A high bet may fill more than one level at once.
		while (persData.CurrentExperiencePerScene[scene] >= GetLevelExperience(persData.CurrentLevelPerScene[scene]))
		{
			persData.CurrentExperiencePerScene[scene] -= GetLevelExperience(persData.CurrentLevelPerScene[scene]);
			persData.CurrentLevelPerScene[scene]++;
			persData.MaxBet += MAX_BET_INCREASE_PER_LEVEL;
			if (persData.CurrentLevelPerScene[scene] == getMaxLevelPerScene(scene) && IsNextSceneLocked(ChosenFromMenuScene))
			{
				promoteToNextScene = true;
			}
		}

		EventManager.TriggerEvent(EventsInGame.ExperienceHasChanged);

		if (promoteToNextScene)
		{
			// SceneLock and the level buttons unlock the slot that CurrentGameScene names.
			CurrentGameScene = (GameScenes)(scene + 1);
			EventManager.TriggerEvent(EventsInGame.PromoteToNextScene);
			StartCoroutine(OpenMainMenuAfterPromote());
		}
	}

	private bool IsNextSceneLocked(GameScenes scene)
	{
		switch (scene)
		{
			case GameScenes.BeachLevel:
				return GameDataManager.persData.LockedScene2;
			case GameScenes.VacationHouse:
				return GameDataManager.persData.LockedScene3;
		}
		return false;
	}

	/// <summary>
	/// A promotion leaves the slot's buttons off, for the menu to show the new slot; the slot's
	/// buttons work again when the menu closes.
	/// </summary>
	IEnumerator OpenMainMenuAfterPromote()
	{
		yield return new WaitForSeconds(TIME_OPEN_MENU_AFTER_PROMOTE);
		Singleton<ExperienceBootleScale>.Instance.AboutToPromoteScene = false;
		EventManager.TriggerEvent(EventsInGame.MainMenuOpenedFromScene);
	}
}
