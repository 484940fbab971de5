/*
 * Represents one winning payline across five reels: it records the ice-cube objects on the line
 * and which of them take part in the win, pops them in order with the line's colour, and scales
 * them each frame through a SimbolsInterpolarEffects object shared between lines.
 * WinSymbolsAnimations creates it with InstatiateWinLine, calls UpdateInterpolarEffect every
 * frame, and removes it with ClearWinLine.
 */
using UnityEngine;
using System.Collections;
using GamesClasses;

public class WinLine : MonoBehaviour
{
	enum EfectType {
		None = 0,
		NormalInterp = 1,
		MostImortantInterp = 2,
	}
	GameObject[] mWinSymbolsArray;
	bool[] mAnimatedSymbolsPos;
	int mLineIndex;
	int mNumberOfAnimatedSymbols;
	SymbolID[] mLineSymbolsIDs;

	WinSymbolsAnimations mWinSymbolsAnimations;
	ReelsPayout mReelsPayout;

	SimbolsInterpolarEffects mSimbolsInterpolarEffects =  null;
	InterpEffectId mEffectID;
	int mLineWonAmount;
	int mMostImportantSymbolPos = -1;

	EfectType mRunningEffect = EfectType.None;

	public int LineIndex {
		get { return mLineIndex; }
	}

	public int LineWonAmount {
		get { return mLineWonAmount; }
	}

	/***************************/
	// Public Interface Methods 
	/***************************/
	public void InstatiateWinLine(int pLineIndex, int pNumberOfAnimatedSymbols, bool pFreeSpinsOnLine, WinSymbolsAnimations winSymbolsAnimations, ReelsPayout reelsPayout, int lineWonAmount)
	{
		mWinSymbolsAnimations = winSymbolsAnimations;
		mReelsPayout = reelsPayout;
		mLineIndex = pLineIndex;
		mLineWonAmount = lineWonAmount;
		mNumberOfAnimatedSymbols = pNumberOfAnimatedSymbols;

		// All three arrays assume exactly five reels and are indexed by reel.
		mAnimatedSymbolsPos = new bool[5];
		mWinSymbolsArray = new GameObject[5];
		mLineSymbolsIDs = new SymbolID[5];
		for(int i = 0; i < 5; i++)
		{
			int symbolPos = mReelsPayout.winLinesItemPos[pLineIndex][i];
			SymbolID symbolID = mReelsPayout.gameSymbolsID[i][symbolPos];

			IceCubeScript iceCubeScript = GReelsController.Instance.reels[i].gameSymbolsObj[symbolPos].GetComponent<IceCubeScript>();

			mLineSymbolsIDs[i] = symbolID;
			mWinSymbolsArray[i] = iceCubeScript.gameObject;


			// The first pNumberOfAnimatedSymbols reels take part; on a free-spin line only the
			// REEL_FREESPIN symbols among them are marked.
			if(i < pNumberOfAnimatedSymbols)
			{
				if(pFreeSpinsOnLine && symbolID != SymbolID.REEL_FREESPIN)
				{
					continue;
				}
				
				mAnimatedSymbolsPos[i] = true;
				// A cell shared with an earlier line is already linked, so only its animated flag
				// is set here.
				if(mWinSymbolsAnimations._animatedSymbolsSpawned[i][symbolPos] == false)
				{
					iceCubeScript.linckIceCubeToWinLine(symbolPos, i);
					mWinSymbolsAnimations._animatedSymbolsSpawned[iceCubeScript.getWinSimbolReel()][iceCubeScript.getWinSimbolRow()] = true;
				}			
			}
		}
	}

	public void ClearWinLine()
	{
		StopPopWinLine();
		// Removes only this component; the GameObject and the cubes stay in place.
		Destroy(this);
	}

	public void SendFruitsToBasket(Vector3 target)
	{
		for(int i = 0; i < mWinSymbolsArray.Length; i++)
		{
			if(mAnimatedSymbolsPos[i])
			{
				IceCubeScript fruitScript = mWinSymbolsArray[i].GetComponent<IceCubeScript>();
				fruitScript.SendFruitToBasket(target);
			}
		}
	}

	public void StartInterpWinEffect(SimbolsInterpolarEffects pSimbolsInterpolarEffects, InterpEffectId pEffectID) {

		mSimbolsInterpolarEffects = pSimbolsInterpolarEffects;
		mEffectID = pEffectID;

		mRunningEffect = EfectType.NormalInterp;

		mSimbolsInterpolarEffects.startEffect(pEffectID);
	}

	public void StartInterpMostImportantWinEffect(SimbolsInterpolarEffects pSimbolsInterpolarEffects, InterpEffectId pEffectID, int mostImportantSymbolPos)
	{
		mMostImportantSymbolPos = mostImportantSymbolPos;

		mSimbolsInterpolarEffects = pSimbolsInterpolarEffects;
		mEffectID = pEffectID;

		mRunningEffect = EfectType.MostImortantInterp;

		mSimbolsInterpolarEffects.startEffect(pEffectID);

		IceCubeScript fruitScript = mWinSymbolsArray[mostImportantSymbolPos].GetComponent<IceCubeScript>();
		fruitScript.setUpMostImortantSymbol();
	}

	public void StopInterpEffect() {
		
		mRunningEffect = EfectType.None;
	}

	public void UpdateInterpolarEffect()
	{
		bool effectStatus = false;

		if (mRunningEffect == EfectType.NormalInterp) {
			// The assignment keeps the update's result, so a false return ends the effect at the
			// bottom of the method.
			if(effectStatus = mSimbolsInterpolarEffects.updateInterpEffect(mEffectID, Time.deltaTime, Time.frameCount))
			{
				Vector3 currScale = new Vector3();
				for(int i = 0; i < mWinSymbolsArray.Length; i++)
				{
					if(mAnimatedSymbolsPos[i])
					{
						// Each animated reel reads its own value by reel index, which lets the
						// effect stagger the symbols.
						currScale.x = mSimbolsInterpolarEffects.getCurrentValue(mEffectID, i);
						currScale.y = currScale.x;
						currScale.z = 1;

						IceCubeScript fruitScript = mWinSymbolsArray[i].GetComponent<IceCubeScript>();
						fruitScript.ApllyWinSymbolScale(currScale);
					}
				}
			}
		}
		else if (mRunningEffect == EfectType.MostImortantInterp) {
			
			if(effectStatus = mSimbolsInterpolarEffects.updateInterpEffect(mEffectID, Time.deltaTime, Time.frameCount))
			{
				Vector3 currScale = new Vector3();
				// Only one symbol scales here, so it always reads the value at index 0.
				currScale.x = mSimbolsInterpolarEffects.getCurrentValue(mEffectID, 0);
				currScale.y = currScale.x;
				currScale.z = 1;

				if(mWinSymbolsArray[mMostImportantSymbolPos] != null)
				{
					IceCubeScript fruitScript = mWinSymbolsArray[mMostImportantSymbolPos].GetComponent<IceCubeScript>();
					fruitScript.ApllyWinSymbolScale(currScale);
					print("fruitScript.ApllyWinSymbolScale mostImporant mWinSymbolsLine[" + mMostImportantSymbolPos + "] currScale.x" + currScale.x);
				}
			}
		}
		
		if (!effectStatus)
		{
			mRunningEffect = EfectType.None;
		}

	}

	/// <summary>
	/// Total run time is about mTimeBetweenPops per animated symbol plus mTimeBetweenLinePops, the
	/// figure WinSymbolsAnimations waits for.
	/// </summary>
	IEnumerator PopWinLine() 
	{
		GReelsController.Instance.PlaySoundCubeBreak();
		for(int columnNr = 0; columnNr < 5; columnNr++)
		{
			IceCubeScript fruitScript = mWinSymbolsArray[columnNr].GetComponent<IceCubeScript>();

			if (mAnimatedSymbolsPos[columnNr]){
				if(mLineSymbolsIDs[columnNr] == SymbolID.REEL_WILD)
				{
					fruitScript.PlayWildParticles(true);
				}
				fruitScript.showBrokenFace(true);
				fruitScript.setCubeCollor(mWinSymbolsAnimations.mLinesColor[mLineIndex]);
				fruitScript.showWinningAnimCube();

				yield return new WaitForSeconds(mWinSymbolsAnimations.mTimeBetweenPops);
			}
			else
			{
				// Dividing a Color by 3 scales all four channels, alpha included; for example (1,
				// 0.6, 0, 1) becomes about (0.33, 0.2, 0, 0.33).
				fruitScript.setCubeCollor(mWinSymbolsAnimations.mLinesColor[mLineIndex]/3);
			}
		}

		yield return new WaitForSeconds(mWinSymbolsAnimations.mTimeBetweenLinePops);
	}

	void ResetLine() {
		
		for(int i = 0; i < mWinSymbolsArray.Length; i++)
		{
			IceCubeScript fruitScript = mWinSymbolsArray[i].GetComponent<IceCubeScript>();
			// Uses entry 15 of mLinesColor, so that array needs at least 16 entries as well as one
			// for every line index.
			fruitScript.setCubeCollor(mWinSymbolsAnimations.mLinesColor[15]);
			fruitScript.showIdleWinningAnimCube();
						
			if(mLineSymbolsIDs[i] == SymbolID.REEL_WILD)
			{
				fruitScript.PlayWildParticles(false);
			}
		}
	}

	public void StartPopWinLine() 
	{
		StartCoroutine ("PopWinLine");
	}
	
	public void StopPopWinLine() 
	{
		// The reset applies to all five cubes, including the dimmed ones.
		StopCoroutine ("PopWinLine");
		ResetLine();
	}

	public int getWinSymolsNumber()
	{
		return mNumberOfAnimatedSymbols;
	}

	/// <summary>
	/// Unlike ResetLine, this restarts no idle animation on the non-winning cubes, though they are
	/// recoloured.
	/// </summary>
	public void ForceShowIdleWinLine()
	{
		for(int i = 0; i < 5; i++)
		{
			IceCubeScript fruitScript = mWinSymbolsArray[i].GetComponent<IceCubeScript>();
			if(mAnimatedSymbolsPos[i])
			{
				fruitScript.forceIdleWinningAnimCube();
			}
			fruitScript.setCubeCollor(mWinSymbolsAnimations.mLinesColor[15]);
		}
	}
}
