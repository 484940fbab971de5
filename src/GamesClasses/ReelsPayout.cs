using UnityEngine;

namespace GamesClasses
{
	/// <summary>
	/// Decides each spin: draws the fifteen visible symbols from the reel strips and pays the played
	/// lines. GReelsController keeps it (mReelsPayout) and calls initReelsPayout once, SetSpinResults
	/// when a spin starts and GetWinsOnLines when the cubes have landed.
	/// </summary>
	[System.Serializable]
	public class ReelsPayout
	{
		/// <summary>
		/// Visible symbols of the last draw, [reel][row]: five reels of three rows, row 0 at the top.
		/// </summary>
		public SymbolID[][] gameSymbolsID;

		/// <summary>
		/// The paylines, [line][reel] = row (0 top, 1 middle, 2 bottom). Line i is shown to the player
		/// as number i + 1, and the first persData.NrOfLines lines are played; there are
		/// BetLinesManager.MaxNrOfLines of them.
		/// </summary>
		public int[][] winLinesItemPos = new int[][]
		{
			new int[]{ 1, 1, 1, 1, 1 },
			new int[]{ 0, 0, 0, 0, 0 },
			new int[]{ 2, 2, 2, 2, 2 },
			new int[]{ 0, 1, 2, 1, 0 },
			new int[]{ 2, 1, 0, 1, 2 },
			new int[]{ 0, 0, 1, 2, 2 },
			new int[]{ 2, 2, 1, 0, 0 },
			new int[]{ 1, 0, 0, 0, 1 },
			new int[]{ 1, 2, 2, 2, 1 },
			new int[]{ 1, 0, 1, 2, 1 },
			new int[]{ 1, 2, 1, 0, 1 },
			new int[]{ 0, 1, 1, 1, 0 },
			new int[]{ 2, 1, 1, 1, 2 },
			new int[]{ 0, 1, 0, 1, 0 },
			new int[]{ 2, 1, 2, 1, 2 }
		};

		/// <summary>
		/// Winning lines of the last payout, handed to WinSymbolsAnimations in this order.
		/// </summary>
		public int mWinningLinesNo;

		/// <summary>
		/// Free spins won by the last spin; they are also added to persData.FreeSpins.
		/// </summary>
		public int mCurentSpinFreeSpinsNumber;

		/// <summary>
		/// The mini game the last spin enters; noGame when it enters none.
		/// </summary>
		public BonuesGames EnterMiniGameID = BonuesGames.noGame;

		private static int lastSpinWinAmount;

		private GReelsController mReelsController;

		/// <summary>
		/// Coins won by the last spin, all its lines together.
		/// </summary>
		public static int getLastSpinWinAmount()
		{
			return lastSpinWinAmount;
		}

		public void initReelsPayout(GReelsController reelsController)
		{
			mReelsController = reelsController;
		}

		/// <summary>
		/// Stops every reel at a random place of its strip; the stop and the two symbols after it on
		/// the strip are the reel's rows, top to bottom.
		/// </summary>
		public SymbolID[][] SetSpinResults()
		{
			// A new array each spin, so a reference kept to the last result (SceneSavedDataBeforeBG)
			// is not overwritten.
			gameSymbolsID = new SymbolID[GameReels.reelsSymbols.Length][];
			for (int reel = 0; reel < GameReels.reelsSymbols.Length; reel++)
			{
				SymbolID[] reelStrip = GameReels.reelsSymbols[reel];
				int stopIndex = Random.Range(0, reelStrip.Length);
				gameSymbolsID[reel] = new SymbolID[GReelsController.mNumberOfRows];
				for (int row = 0; row < GReelsController.mNumberOfRows; row++)
				{
					// The strip is a loop: the rows below a stop at its end come from its start.
					gameSymbolsID[reel][row] = reelStrip[(stopIndex + row) % reelStrip.Length];
				}
			}
			return gameSymbolsID;
		}

		/// <summary>
		/// Pays every played line of the last draw at bet coins per line. A line with
		/// mCountForFreeSpins free-spin symbols or more, anywhere on it, wins that many free spins;
		/// any other line pays the symbols counted from the first reel. The first line paying with
		/// bonus symbols enters the bonus game, and its index and symbol count are given back.
		/// Winning lines are handed to WinSymbolsAnimations and shown, and the win goes to the
		/// credits.
		/// </summary>
		public void GetWinsOnLines(int bet, ref int miniGameLineIndex, ref int miniGameSymbolsCount)
		{
			WinSymbolsAnimations winSymbolsAnimations = mReelsController.mWinSymbolsAnimations;
			int spinWinAmount = 0;
			int biggestLineWonAmount = 0;

			mWinningLinesNo = 0;
			mCurentSpinFreeSpinsNumber = 0;
			EnterMiniGameID = BonuesGames.noGame;
			// WinSymbolsAnimations keeps these between spins, so the last spin's bonus line is
			// forgotten here.
			winSymbolsAnimations._mMostImortantInstatiatedNewLine = -1;
			winSymbolsAnimations._mLineWithTheBiggestPayout = -1;
			winSymbolsAnimations._mMostImportantSymbolPosOnLine = -1;

			for (int line = 0; line < GameDataManager.persData.NrOfLines; line++)
			{
				SymbolID[] lineSymbols = GetLineSymbols(line);
				SymbolID lineSymbol;
				int symbolsCount;

				int freeSpinsSymbolsCount = CountSymbolOnLine(lineSymbols, SymbolID.REEL_FREESPIN);
				bool freeSpinsOnLine = freeSpinsSymbolsCount >= mReelsController.mCountForFreeSpins;
				if (freeSpinsOnLine)
				{
					lineSymbol = SymbolID.REEL_FREESPIN;
					symbolsCount = freeSpinsSymbolsCount;
				}
				else
				{
					GetLineWinFromFirstReel(lineSymbols, out lineSymbol, out symbolsCount);
				}

				int lineWonAmount = PytablePanel.paytableMultipliers[(int)lineSymbol][symbolsCount - 1] * bet;
				if (lineWonAmount == 0)
				{
					continue;
				}

				if (freeSpinsOnLine)
				{
					mCurentSpinFreeSpinsNumber += freeSpinsSymbolsCount;
				}
				else if (lineSymbol == SymbolID.REEL_BONUS1 && EnterMiniGameID == BonuesGames.noGame)
				{
					EnterMiniGameID = BonuesGames.bonusGame;
					miniGameLineIndex = line;
					miniGameSymbolsCount = symbolsCount;
					// The bonus line is shown alone before the bonus game starts.
					winSymbolsAnimations._mMostImortantInstatiatedNewLine = mWinningLinesNo;
					winSymbolsAnimations._mMostImportantSymbol = SymbolID.REEL_BONUS1;
					winSymbolsAnimations._mMostImportantSymbolPosOnLine = symbolsCount - 1;
				}

				if (lineWonAmount > biggestLineWonAmount)
				{
					biggestLineWonAmount = lineWonAmount;
					winSymbolsAnimations._mLineWithTheBiggestPayout = mWinningLinesNo;
				}

				winSymbolsAnimations.AddWinSymbolsLine(line, symbolsCount, freeSpinsOnLine, lineWonAmount);
				mWinningLinesNo++;
				spinWinAmount += lineWonAmount;
			}

			lastSpinWinAmount = spinWinAmount;

			if (mCurentSpinFreeSpinsNumber > 0)
			{
				GameDataManager.persData.FreeSpins += mCurentSpinFreeSpinsNumber;
			}

			if (mWinningLinesNo > 0)
			{
				// The lines are on show, the win is on the credits and the free spins are counted
				// before the listeners of the win hear of it.
				winSymbolsAnimations.StartShowWinLines();
				Singleton<CoinManager>.Instance.AddWinCoin(spinWinAmount);
				EventManager.TriggerEvent(EventsInGame.WinFromSpinEvent);
			}

			if (EnterMiniGameID != BonuesGames.noGame)
			{
				EventManager.TriggerEvent(EventsInGame.TriggerBonusGame);
			}
		}

		private SymbolID[] GetLineSymbols(int line)
		{
			SymbolID[] lineSymbols = new SymbolID[winLinesItemPos[line].Length];
			for (int reel = 0; reel < lineSymbols.Length; reel++)
			{
				lineSymbols[reel] = gameSymbolsID[reel][winLinesItemPos[line][reel]];
			}
			return lineSymbols;
		}

		private int CountSymbolOnLine(SymbolID[] lineSymbols, SymbolID symbol)
		{
			int symbolsCount = 0;
			for (int reel = 0; reel < lineSymbols.Length; reel++)
			{
				if (lineSymbols[reel] == symbol)
				{
					symbolsCount++;
				}
			}
			return symbolsCount;
		}

		/// <summary>
		/// Counts the line's symbols from the first reel on. The first symbol that is not a wild is
		/// the line's symbol and wilds stand in for it, but not for the bonus and free-spin symbols,
		/// which count only themselves. Wilds before it may also pay as wilds; the better of the two
		/// is taken. Example: WILD WILD K Q A counts three K.
		/// </summary>
		private void GetLineWinFromFirstReel(SymbolID[] lineSymbols, out SymbolID lineSymbol, out int symbolsCount)
		{
			int wildsCount = 0;
			while (wildsCount < lineSymbols.Length && lineSymbols[wildsCount] == SymbolID.REEL_WILD)
			{
				wildsCount++;
			}

			lineSymbol = SymbolID.REEL_WILD;
			symbolsCount = wildsCount;
			if (wildsCount == lineSymbols.Length)
			{
				return;
			}

			SymbolID firstSymbol = lineSymbols[wildsCount];
			bool wildStandsIn = firstSymbol != SymbolID.REEL_BONUS1 && firstSymbol != SymbolID.REEL_FREESPIN;
			if (wildsCount > 0 && !wildStandsIn)
			{
				return;
			}

			int firstSymbolCount = wildsCount;
			while (firstSymbolCount < lineSymbols.Length && (lineSymbols[firstSymbolCount] == firstSymbol || (wildStandsIn && lineSymbols[firstSymbolCount] == SymbolID.REEL_WILD)))
			{
				firstSymbolCount++;
			}

			if (wildsCount == 0 || PytablePanel.paytableMultipliers[(int)firstSymbol][firstSymbolCount - 1] >= PytablePanel.paytableMultipliers[(int)SymbolID.REEL_WILD][wildsCount - 1])
			{
				lineSymbol = firstSymbol;
				symbolsCount = firstSymbolCount;
			}
		}
	}
}
