using UnityEngine;

/// <summary>
/// The lines and bet rules: the bet per line (persData.CurentBet) moves one coin a press, between
/// GetMinBet and persData.MaxBet, and stays as it is during free spins.
/// </summary>
public class BetLinesManager : Singleton<BetLinesManager>
{
	/// <summary>
	/// Paylines of the slot, as many as ReelsPayout.winLinesItemPos holds.
	/// </summary>
	private const int MAX_NR_OF_LINES = 15;

	private const int MIN_BET = 1;

	public int MaxNrOfLines
	{
		get
		{
			return MAX_NR_OF_LINES;
		}
	}

	public int GetMinBet()
	{
		return MIN_BET;
	}

	/// <summary>
	/// Raises or lowers the bet per line by one; a refused change says why through its bet event,
	/// and a raise is refused when the credits could not pay a spin at the new bet.
	/// </summary>
	public void ChangeBet(bool up)
	{
		if (GameDataManager.persData.FreeSpins > 0)
		{
			EventManager.TriggerEvent(EventsInGame.CanotChangeBeInFreeSpinMode);
			return;
		}

		int newBet;
		if (up)
		{
			newBet = GameDataManager.persData.CurentBet + 1;
			if (newBet > GameDataManager.persData.MaxBet)
			{
				EventManager.TriggerEvent(EventsInGame.BetMaximumBet);
				return;
			}
			if (newBet * GameDataManager.persData.NrOfLines > GameDataManager.GetTotalCredit())
			{
				EventManager.TriggerEvent(EventsInGame.BetNotEnoughtCredit);
				return;
			}
		}
		else
		{
			newBet = GameDataManager.persData.CurentBet - 1;
			if (newBet < GetMinBet())
			{
				EventManager.TriggerEvent(EventsInGame.BetMimimumBet);
				return;
			}
		}

		GameDataManager.persData.CurentBet = newBet;
		// A bet that changes takes away the notice of a refused one.
		EventManager.TriggerEvent(EventsInGame.HideInfoPanel);
		InfoMesagesController.Instance.ShowTotalBet(newBet * GameDataManager.persData.NrOfLines);
	}
}
