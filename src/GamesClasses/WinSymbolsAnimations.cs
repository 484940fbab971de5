/*
 * Builds one WinLine component per winning line reported by ReelsPayout, drives their per-frame
 * scale effects, and runs a coroutine that first pops all winning lines together and then either
 * hands over to the bonus game or cycles through the lines one at a time. initWinSymbolsAnimations
 * has to run before any other method, because it creates the arrays they index. WinLine reads
 * animatedSymbolsSpawned back, so a reel cell shared by several lines is linked only once.
 */
using UnityEngine;
using System.Collections;

namespace GamesClasses 
{

	public class WinSymbolsAnimations : MonoBehaviour
	{
		public Color[] mLinesColor;
		public float mShowWinLineTime = 2.5f;
		public float mShowAllWinLinesTime = 2.5f;
		public float mShowSpecialWinLineTime = 5.0f;
		public float mTimeBetweenPops = 0.1f;
		public float mTimeBetweenLinePops = 1.0f;
		public WinLineNumber mWinLineNumber;
		
		WinLine[] mWinSymbolsLines;
		/// <summary>
		/// Indexed [reel][row], with three rows per reel; true means that cell's symbol is already
		/// linked to a win line.
		/// </summary>
		bool[][] animatedSymbolsSpawned;
		int mLineWithTheBiggestPayout = -1;
		int mMostImortantInstatiatedNewLine = -1;
		int mMostImportantSymbolPosOnLine = -1;
		SymbolID mMostImportantSymbol;
		SimbolsInterpolarEffects mSimbolsInterpolarEffects;
		ReelsPayout mReelsPayout;
		GReelsController mReelsController;


		public bool[][] _animatedSymbolsSpawned {
			get { return animatedSymbolsSpawned; }
		}

		public int _mMostImortantInstatiatedNewLine
		{
			set { mMostImortantInstatiatedNewLine = value; }
		}

		public SymbolID _mMostImportantSymbol {
			set { mMostImportantSymbol = value; }
		}

		public int _mLineWithTheBiggestPayout {
			set { mLineWithTheBiggestPayout = value; }
		}

		public int _mMostImportantSymbolPosOnLine {
			set { mMostImportantSymbolPosOnLine = value; }
		}

		/// <summary>
		/// Example with mTimeBetweenPops 0.1, a five-symbol line and mTimeBetweenLinePops 1.0: 0.1
		/// * 5 + 1.0 = 1.5, plus 3.5 for several winning lines, giving 5.0 seconds.
		/// </summary>
		public float getStartBonusGameWaitTime() {
			float waitTime = 0.0f;

			if(mMostImortantInstatiatedNewLine != -1)
			{
				waitTime += mTimeBetweenPops * mWinSymbolsLines[mMostImortantInstatiatedNewLine].getWinSymolsNumber() + mTimeBetweenLinePops;
			}
			else
			{
				waitTime += mTimeBetweenPops * mWinSymbolsLines[0].getWinSymolsNumber() + mTimeBetweenLinePops;
			}

			if(mReelsPayout.mWinningLinesNo > 1)
			{
				waitTime += 3.5f;
			}
			else
			{
				waitTime += 2.5f;
			}

			return waitTime;
		}

		public void initWinSymbolsAnimations(ReelsPayout reelsPayout, GReelsController reelsController)
		{
			mReelsPayout = reelsPayout;
			mReelsController = reelsController;
			mSimbolsInterpolarEffects = new SimbolsInterpolarEffects(mTimeBetweenPops);

			mWinSymbolsLines = new WinLine[BetLinesManager.Instance.MaxNrOfLines];
			animatedSymbolsSpawned = new bool[mReelsController.mNumberOfReals][];
			for(int i = 0; i < mReelsController.mNumberOfReals; i++)
			{
				animatedSymbolsSpawned[i] = new bool[3];
			}
		}
		
		/// <summary>
		/// Indices outside winLinesItemPos and zero symbol counts are ignored. The line is stored
		/// at the payout's current winning-line count, so slots fill as 0, 1, 2… only if that count
		/// rises after each call; ShowWinLines reads slots 0 to count - 1.
		/// </summary>
		public void AddWinSymbolsLine(int pLineIndex, int pNumberOfAnimatedSymbols, bool pFreeSpinsOnLine, int lineWonAmount)
		{
			if(pLineIndex >= 0 && pLineIndex < mReelsPayout.winLinesItemPos.Length && pNumberOfAnimatedSymbols >0)
			{
				if(pFreeSpinsOnLine)
				{
					// show all 5 symbols
					pNumberOfAnimatedSymbols = mReelsController.mNumberOfReals;
				}
				
				WinLine winSymbolsLine = gameObject.AddComponent<WinLine>();
				winSymbolsLine.InstatiateWinLine(pLineIndex, pNumberOfAnimatedSymbols, pFreeSpinsOnLine, this, mReelsPayout, lineWonAmount);
				mWinSymbolsLines[mReelsPayout.mWinningLinesNo] = winSymbolsLine;
			}
		}
		
		void Update()
		{
			UpdateWinSymbolsEffects();
		}

		void OnEnable()
		{
			showAllIdleWinAnimation();
		}
		
		void UpdateWinSymbolsEffects() {
			
			for(int i = 0; i < mWinSymbolsLines.Length; i++)
			{
				if(mWinSymbolsLines[i] != null) {
					mWinSymbolsLines[i].UpdateInterpolarEffect();
				}
			}
		}

		/// <summary>
		/// Each ClearWinLine destroys only its WinLine component; a fresh array and fresh spawn
		/// flags then let the next spin start empty.
		/// </summary>
		public void ClearWinSymbols() {
			StopShowWinLines();
			for(int i = 0; i < mWinSymbolsLines.Length; i++)
			{
				if(mWinSymbolsLines[i] != null)
				{
					mWinSymbolsLines[i].ClearWinLine();
				}
			}
			mWinSymbolsLines = new WinLine[BetLinesManager.Instance.MaxNrOfLines];
			for(int i = 0; i < mReelsController.mNumberOfReals; i++)
			{
				animatedSymbolsSpawned[i] = new bool[3];
			}
		}

		/// <summary>
		/// Started by name so that StopShowWinLines can stop it by the same name.
		/// </summary>
		public void StartShowWinLines() {
			StartCoroutine ("ShowWinLines");
		}
		
		public void StopShowWinLines() 
		{
			StopCoroutine ("ShowWinLines");
		}

		/// <summary>
		/// Phase one pops every winning line at once and waits for the pops to finish; phase two
		/// shows only the most important line when a bonus symbol triggers the bonus game, or else
		/// cycles the lines forever until the coroutine is stopped.
		/// </summary>
		IEnumerator ShowWinLines() 
		{
			if(mReelsPayout.mWinningLinesNo > 0)
			{
				bool enterBonusGame = false;
				int previousSownLineNumber = -1;
				if(mMostImortantInstatiatedNewLine != -1 && mMostImportantSymbol == SymbolID.REEL_BONUS1)
				{
					enterBonusGame = true;
				}

				{
					// The integer overload of Random.Range excludes its upper bound, so this picks
					// effect 1 or 2.
					int effectId = Random.Range(1,3);
					for (int i = 0; i < mReelsPayout.mWinningLinesNo; i++) 
					{
						mWinSymbolsLines[i].StartPopWinLine();
						mWinSymbolsLines[i].StartInterpWinEffect(mSimbolsInterpolarEffects, (InterpEffectId)effectId);
					}
					// The info message shows the last stored line; LineIndex is zero-based, hence
					// + 1.
					InfoMesagesController.Instance.ShowWinOnLines(mWinSymbolsLines[mReelsPayout.mWinningLinesNo -1].LineIndex + 1, mWinSymbolsLines[mReelsPayout.mWinningLinesNo -1].LineWonAmount);

					if(enterBonusGame)
					{
						yield return new WaitForSeconds(mTimeBetweenPops * mWinSymbolsLines[mMostImortantInstatiatedNewLine].getWinSymolsNumber() + mTimeBetweenLinePops);
					}
					else
					{
						if(mReelsPayout.mWinningLinesNo > 1)
						{
							// Example with mTimeBetweenPops 0.1 and mTimeBetweenLinePops 1.0: 0.5
							// + 1.0 + 0.1 = 1.6 seconds, sized for five pops.
							yield return new WaitForSeconds(mTimeBetweenPops * 5 + mTimeBetweenLinePops + mTimeBetweenPops);
						}
						else
						{
							yield return new WaitForSeconds(mTimeBetweenPops * mWinSymbolsLines[0].getWinSymolsNumber() + mTimeBetweenLinePops + mTimeBetweenPops);
						}
					}
				}

				// Stopping the pop also resets each line's cubes to the idle colour before the
				// next phase.
				for (int i = 0; i < mReelsPayout.mWinningLinesNo; i++) 
				{
					mWinSymbolsLines[i].StopPopWinLine();
				}

				// This branch runs once and the coroutine ends; the chosen line keeps popping and
				// its effect keeps running.
				if(enterBonusGame)
				{
					int effectId = Random.Range(1,3);

					EventManager.TriggerEvent(EventsInGame.StartBonusGameAnimations);

					if(previousSownLineNumber != -1)
					{
						mWinSymbolsLines[previousSownLineNumber].StopPopWinLine();
					}
					previousSownLineNumber = mMostImortantInstatiatedNewLine;
					mWinSymbolsLines[mMostImortantInstatiatedNewLine].StartPopWinLine();
					mWinLineNumber.ShowWinLineNumer(mWinSymbolsLines[mMostImortantInstatiatedNewLine].LineIndex + 1);
					InfoMesagesController.Instance.ShowWinOnLines(mWinSymbolsLines[mMostImortantInstatiatedNewLine].LineIndex + 1, mWinSymbolsLines[mMostImortantInstatiatedNewLine].LineWonAmount);
					for (int i = 0; i < mReelsPayout.mWinningLinesNo; i++) 
					{
						mWinSymbolsLines[i].StopInterpEffect();
					}
					mWinSymbolsLines[mMostImortantInstatiatedNewLine].StartInterpWinEffect(mSimbolsInterpolarEffects, (InterpEffectId)effectId);
				}
				else
				{
					// Only StopShowWinLines, or the component stopping, ends this loop.
					while(true)
					{
						int effectId = Random.Range(1,3);

						for (int i = 0; i < mReelsPayout.mWinningLinesNo; i++) 
						{
							if(previousSownLineNumber != -1)
							{
								mWinSymbolsLines[previousSownLineNumber].StopPopWinLine();
							}					

							previousSownLineNumber = i;
							mWinSymbolsLines[i].StartPopWinLine();
							InfoMesagesController.Instance.ShowWinOnLines(mWinSymbolsLines[i].LineIndex + 1, mWinSymbolsLines[i].LineWonAmount);
							mWinLineNumber.ShowWinLineNumer(mWinSymbolsLines[i].LineIndex + 1);
							// Only the line on show keeps a scale effect, so every other line's
							// effect is switched off first.
							for (int j = 0; j < mReelsPayout.mWinningLinesNo; j++) 
							{
								mWinSymbolsLines[j].StopInterpEffect();
							}
							mWinSymbolsLines[i].StartInterpWinEffect(mSimbolsInterpolarEffects, (InterpEffectId)effectId);

							// Each line stays on screen for its own pop time plus one extra pop
							// interval.
							yield return new WaitForSeconds(mTimeBetweenPops * mWinSymbolsLines[i].getWinSymolsNumber() + mTimeBetweenLinePops + mTimeBetweenPops);
						}
					}
				}

			}
		}

		/// <summary>
		/// Runs on every OnEnable; it returns early during the double game or before
		/// initWinSymbolsAnimations has created the line array.
		/// </summary>
		public void showAllIdleWinAnimation()
		{
			if(mReelsController != null && mReelsController.DoubleGameStarted)
			{
				return;
			}

			if(mWinSymbolsLines == null)
			{
				return;
			}
			for (int i = 0; i < mReelsPayout.mWinningLinesNo; i++) 
			{
				mWinSymbolsLines[i].ForceShowIdleWinLine();
			}
		}


		/// <summary>
		/// Forwards the target to every stored line, including slots beyond the winning-line count
		/// that are not null.
		/// </summary>
		public void SendFruitsToBascket(Vector3 target)
		{
			for(int i = 0; i < mWinSymbolsLines.Length; i++)
			{
				if(null != mWinSymbolsLines[i])
				{
					mWinSymbolsLines[i].SendFruitsToBasket(target);
				}
			}
		}
	}

}
