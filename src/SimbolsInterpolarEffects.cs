/*
 * Builds five scale-animation effects, each a row of five interpolators (one per reel column), and
 * drives them frame by frame. The constructor fills every row with chained segments, and
 * startEffect starts a whole row. updateInterpEffect advances a row at most once per frame count,
 * and getCurrentValue reads one column's value. A caller starts an effect, then each frame updates
 * it and samples the columns until the update returns false.
 */
using UnityEngine;

public class SimbolsInterpolarEffects
{
	
	/// <summary>
	/// Number of effect rows. It sizes the outer array and both per-effect state arrays, which are
	/// indexed by casting an InterpEffectId to int, so ids must fall in 0..4.
	/// </summary>
	private int mWinSymbolsEffectsNo = 5;

 	//[0] - win() zoomul masiv de simboluri castigatoare independent 
	//[1] - final Bonus(wild), camera shake a dispozitiei de RL-uri, bonus animation
	//[2] - FreeSpin(Double), camera shake a dispozitiei de RL-uri, bonus animation
	//[3] - pop, in bonus wild fac zoom pe mistric shell cand apasa simbol 
	//[4] - final Bonus(Double), bonus animation
	private IGInterpolatorArray[][] mInterpWinZoomWinSymbols;
	
	
	/// <summary>
	/// Frame count of the last real update of each effect, so several callers in one frame share a
	/// single advance.
	/// </summary>
	private float[] mFrameCountEffects;
	/// <summary>
	/// Running state cached by the last real update of each effect, and returned to repeat callers
	/// in the same frame.
	/// </summary>
	private bool[] mIsEffectRunning;
	
	public SimbolsInterpolarEffects(float timeBetweenPops)
	{
		mFrameCountEffects = new float[mWinSymbolsEffectsNo];
		mIsEffectRunning = new bool[mWinSymbolsEffectsNo];
		
		mInterpWinZoomWinSymbols = new IGInterpolatorArray[mWinSymbolsEffectsNo][];
		
		for (int i = 0; i < mWinSymbolsEffectsNo; i++)
		{
			// Each row gets five columns no matter what mWinSymbolsEffectsNo is, matching the five
			// reels filled in below, so getCurrentValue needs columnNumber in 0..4.
			mInterpWinZoomWinSymbols[i] = new IGInterpolatorArray[5];
		}
		
		//WIN_ZOOM_WIN_SYMBOLS
		float resPopEffect0 = 1.3f;
		float timeBetweenPops0 = 0.15f;
		
		// All five columns get the same three pulses to 1.3 and back, so they move in step; each
		// lasts 0.3+0.2+0.2+0.3+0.2+0.3 = 1.5 in total.
		for (int i = 0; i < 5; i++) //apar toate in mod sincron pe rand
		{
			mInterpWinZoomWinSymbols[0][i] = new IGInterpolatorArray();
			mInterpWinZoomWinSymbols[0][i].AddNewSegment(1.0f, resPopEffect0, 0.3f);
			mInterpWinZoomWinSymbols[0][i].AddNewSegment(resPopEffect0, 1.0f, 0.2f);
			mInterpWinZoomWinSymbols[0][i].AddNewSegment(1.0f, resPopEffect0, 0.2f);					
			mInterpWinZoomWinSymbols[0][i].AddNewSegment(resPopEffect0, 1.0f, 0.3f);
			
			mInterpWinZoomWinSymbols[0][i].AddNewSegment(1.0f, resPopEffect0, 0.2f);					
			mInterpWinZoomWinSymbols[0][i].AddNewSegment(resPopEffect0, 1.0f, 0.3f);
		}

		//FINAL_BONUS_(wild)
		float maxMaxSize = 1.9f;
		// Each reel below opens with a flat 1.0 segment whose third argument is the reel index
		// times 0.15 (none for reel 1, 0.6 for reel 5), so the pulses to 1.9 roll across the reels
		// from left to right, with a 0.6 flat hold between the two pulses.
		float timeBetweenPops2 = 0.15f;
		
		//reel 1
		mInterpWinZoomWinSymbols[1][0] = new IGInterpolatorArray();
		mInterpWinZoomWinSymbols[1][0].AddNewSegment(1.0f, maxMaxSize, timeBetweenPops2);
		mInterpWinZoomWinSymbols[1][0].AddNewSegment(maxMaxSize, 1.0f, timeBetweenPops2);
		mInterpWinZoomWinSymbols[1][0].AddNewSegment(1.0f, 1.0f, 4.0f*timeBetweenPops2);

		mInterpWinZoomWinSymbols[1][0].AddNewSegment(1.0f, maxMaxSize, timeBetweenPops2);
		mInterpWinZoomWinSymbols[1][0].AddNewSegment(maxMaxSize, 1.0f, timeBetweenPops2);					
		
		//reel 2
		mInterpWinZoomWinSymbols[1][1] = new IGInterpolatorArray();
		mInterpWinZoomWinSymbols[1][1].AddNewSegment(1.0f, 1.0f, timeBetweenPops2);
		mInterpWinZoomWinSymbols[1][1].AddNewSegment(1.0f, maxMaxSize, timeBetweenPops2);
		mInterpWinZoomWinSymbols[1][1].AddNewSegment(maxMaxSize, 1.0f, timeBetweenPops2);
		mInterpWinZoomWinSymbols[1][1].AddNewSegment(1.0f, 1.0f, 4.0f*timeBetweenPops2);
		
		mInterpWinZoomWinSymbols[1][1].AddNewSegment(1.0f, maxMaxSize, timeBetweenPops2);
		mInterpWinZoomWinSymbols[1][1].AddNewSegment(maxMaxSize, 1.0f, timeBetweenPops2);
		
		//reel 3
		mInterpWinZoomWinSymbols[1][2] = new IGInterpolatorArray();
		// Reel 3 trace: 0.3 lead, 0.15 up to 1.9, 0.15 down, 0.6 hold, then 0.15 up and 0.15 down,
		// 1.5 in total, against 1.2 for reel 1 and 1.8 for reel 5.
		mInterpWinZoomWinSymbols[1][2].AddNewSegment(1.0f, 1.0f, 2.0f*timeBetweenPops2);
		mInterpWinZoomWinSymbols[1][2].AddNewSegment(1.0f, maxMaxSize, timeBetweenPops2);
		mInterpWinZoomWinSymbols[1][2].AddNewSegment(maxMaxSize, 1.0f, timeBetweenPops2);
		mInterpWinZoomWinSymbols[1][2].AddNewSegment(1.0f, 1.0f, 4.0f*timeBetweenPops2);
		
		mInterpWinZoomWinSymbols[1][2].AddNewSegment(1.0f, maxMaxSize, timeBetweenPops2);
		mInterpWinZoomWinSymbols[1][2].AddNewSegment(maxMaxSize, 1.0f, timeBetweenPops2);
		
		//reel 4
		mInterpWinZoomWinSymbols[1][3] = new IGInterpolatorArray();
		mInterpWinZoomWinSymbols[1][3].AddNewSegment(1.0f, 1.0f, 3.0f*timeBetweenPops2);
		mInterpWinZoomWinSymbols[1][3].AddNewSegment(1.0f, maxMaxSize, timeBetweenPops2);
		mInterpWinZoomWinSymbols[1][3].AddNewSegment(maxMaxSize, 1.0f, timeBetweenPops2);
		mInterpWinZoomWinSymbols[1][3].AddNewSegment(1.0f, 1.0f, 4.0f*timeBetweenPops2);
		
		mInterpWinZoomWinSymbols[1][3].AddNewSegment(1.0f, maxMaxSize, timeBetweenPops2);
		mInterpWinZoomWinSymbols[1][3].AddNewSegment(maxMaxSize, 1.0f, timeBetweenPops2);

		//reel 5
		mInterpWinZoomWinSymbols[1][4] = new IGInterpolatorArray();
		mInterpWinZoomWinSymbols[1][4].AddNewSegment(1.0f, 1.0f, 4.0f*timeBetweenPops2);
		mInterpWinZoomWinSymbols[1][4].AddNewSegment(1.0f, maxMaxSize, timeBetweenPops2);
		mInterpWinZoomWinSymbols[1][4].AddNewSegment(maxMaxSize, 1.0f, timeBetweenPops2);
		mInterpWinZoomWinSymbols[1][4].AddNewSegment(1.0f, 1.0f, 4.0f*timeBetweenPops2);
		
		mInterpWinZoomWinSymbols[1][4].AddNewSegment(1.0f, maxMaxSize, timeBetweenPops2);
		mInterpWinZoomWinSymbols[1][4].AddNewSegment(maxMaxSize, 1.0f, timeBetweenPops2);


		//FREE_SPIN_(double)
		float maxMaxSize2 = 1.9f;
		
		//reel 1
		mInterpWinZoomWinSymbols[2][0] = new IGInterpolatorArray();
		// Free-spin rows reuse the 0.15 step and the 1.9 peak, but the hold between pulses shrinks
		// per reel: 0.9 on reel 1, 0.6 on reel 2, 0.3 on reel 3, none on reel 4, and reel 5 pulses
		// only once, so the total length falls from 1.5 on reel 1 to 0.9 on reel 5 in 0.15 steps.
		mInterpWinZoomWinSymbols[2][0].AddNewSegment(1.0f, maxMaxSize2, timeBetweenPops2);
		mInterpWinZoomWinSymbols[2][0].AddNewSegment(maxMaxSize2, 1.0f, timeBetweenPops2);
		mInterpWinZoomWinSymbols[2][0].AddNewSegment(1.0f, 1.0f, 6.0f*timeBetweenPops2);
		
		mInterpWinZoomWinSymbols[2][0].AddNewSegment(1.0f, maxMaxSize2, timeBetweenPops2);
		mInterpWinZoomWinSymbols[2][0].AddNewSegment(maxMaxSize2, 1.0f, timeBetweenPops2);
		
		//reel 2
		mInterpWinZoomWinSymbols[2][1] = new IGInterpolatorArray();
		mInterpWinZoomWinSymbols[2][1].AddNewSegment(1.0f, 1.0f, timeBetweenPops2);
		mInterpWinZoomWinSymbols[2][1].AddNewSegment(1.0f, maxMaxSize2, timeBetweenPops2);
		mInterpWinZoomWinSymbols[2][1].AddNewSegment(maxMaxSize2, 1.0f, timeBetweenPops2);
		mInterpWinZoomWinSymbols[2][1].AddNewSegment(1.0f, 1.0f, 4.0f*timeBetweenPops2);
		
		mInterpWinZoomWinSymbols[2][1].AddNewSegment(1.0f, maxMaxSize2, timeBetweenPops2);
		mInterpWinZoomWinSymbols[2][1].AddNewSegment(maxMaxSize2, 1.0f, timeBetweenPops2);
		
		//reel 3
		mInterpWinZoomWinSymbols[2][2] = new IGInterpolatorArray();
		mInterpWinZoomWinSymbols[2][2].AddNewSegment(1.0f, 1.0f, 2.0f*timeBetweenPops2);
		mInterpWinZoomWinSymbols[2][2].AddNewSegment(1.0f, maxMaxSize2, timeBetweenPops2);
		mInterpWinZoomWinSymbols[2][2].AddNewSegment(maxMaxSize2, 1.0f, timeBetweenPops2);
		mInterpWinZoomWinSymbols[2][2].AddNewSegment(1.0f, 1.0f, 2.0f*timeBetweenPops2);
		
		mInterpWinZoomWinSymbols[2][2].AddNewSegment(1.0f, maxMaxSize2, timeBetweenPops2);
		mInterpWinZoomWinSymbols[2][2].AddNewSegment(maxMaxSize2, 1.0f, timeBetweenPops2);

		//reel 4
		mInterpWinZoomWinSymbols[2][3] = new IGInterpolatorArray();
		mInterpWinZoomWinSymbols[2][3].AddNewSegment(1.0f, 1.0f, 3.0f*timeBetweenPops2);
		mInterpWinZoomWinSymbols[2][3].AddNewSegment(1.0f, maxMaxSize2, timeBetweenPops2);
		mInterpWinZoomWinSymbols[2][3].AddNewSegment(maxMaxSize2, 1.0f, timeBetweenPops2);
		
		mInterpWinZoomWinSymbols[2][3].AddNewSegment(1.0f, maxMaxSize2, timeBetweenPops2);
		mInterpWinZoomWinSymbols[2][3].AddNewSegment(maxMaxSize2, 1.0f, timeBetweenPops2);
		
		//reel 5
		mInterpWinZoomWinSymbols[2][4] = new IGInterpolatorArray();
		mInterpWinZoomWinSymbols[2][4].AddNewSegment(1.0f, 1.0f, 4.0f*timeBetweenPops2);
		mInterpWinZoomWinSymbols[2][4].AddNewSegment(1.0f, maxMaxSize2, timeBetweenPops2);
		mInterpWinZoomWinSymbols[2][4].AddNewSegment(maxMaxSize2, 1.0f, timeBetweenPops2);
		
		
		
		
		
		//BONUSE SHELL POP UP
		
		float resPopEffect3 = 2.8f;
		float timeBetweenPops3 = 0.15f;
		
		// Only column 0 changes scale here: from 1.0 to 2.8, held for 1.9, then back to 1.0, 2.5
		// in total. The other four columns stay at 1.0 for 0.15.
		mInterpWinZoomWinSymbols[3][0] = new IGInterpolatorArray();
		mInterpWinZoomWinSymbols[3][0].AddNewSegment(1.0f, resPopEffect3, 0.3f); // Grow
		mInterpWinZoomWinSymbols[3][0].AddNewSegment(resPopEffect3, resPopEffect3, 1.9f); // Stall
		mInterpWinZoomWinSymbols[3][0].AddNewSegment(resPopEffect3, 1.0f, 0.3f); // Shrink
		
		mInterpWinZoomWinSymbols[3][1] = new IGInterpolatorArray();
		mInterpWinZoomWinSymbols[3][1].AddNewSegment(1.0f, 1.0f, timeBetweenPops3);
		
		mInterpWinZoomWinSymbols[3][2] = new IGInterpolatorArray();
		mInterpWinZoomWinSymbols[3][2].AddNewSegment(1.0f, 1.0f, timeBetweenPops3);
		
		mInterpWinZoomWinSymbols[3][3] = new IGInterpolatorArray();
		mInterpWinZoomWinSymbols[3][3].AddNewSegment(1.0f, 1.0f, timeBetweenPops3);
		
		mInterpWinZoomWinSymbols[3][4] = new IGInterpolatorArray();
		mInterpWinZoomWinSymbols[3][4].AddNewSegment(1.0f, 1.0f, timeBetweenPops3);


		//FINAL_BONUSE (double)
		float resPopEffect4 = 1.0f;
		float timeBetweenPops4 = 0.1f;
		// Each column goes from 1.0 to resPopEffect4, which is also 1.0, over 0.1, so the value
		// stays 1.0 during this short run.
		mInterpWinZoomWinSymbols[4][0] = new IGInterpolatorArray();
		mInterpWinZoomWinSymbols[4][0].AddNewSegment(1.0f, resPopEffect4, timeBetweenPops4);
		
		mInterpWinZoomWinSymbols[4][1] = new IGInterpolatorArray();
		mInterpWinZoomWinSymbols[4][1].AddNewSegment(1.0f, resPopEffect4, timeBetweenPops4);
		
		mInterpWinZoomWinSymbols[4][2] = new IGInterpolatorArray();
		mInterpWinZoomWinSymbols[4][2].AddNewSegment(1.0f, resPopEffect4, timeBetweenPops4);
		
		mInterpWinZoomWinSymbols[4][3] = new IGInterpolatorArray();
		mInterpWinZoomWinSymbols[4][3].AddNewSegment(1.0f, resPopEffect4, timeBetweenPops4);
		
		mInterpWinZoomWinSymbols[4][4] = new IGInterpolatorArray();
		mInterpWinZoomWinSymbols[4][4].AddNewSegment(1.0f, resPopEffect4, timeBetweenPops4);
		
	}
	
   	/// <summary>
   	/// Static, so one value is shared by every caller.
   	/// </summary>
   	public static float sMostImportantDuration = 2.5f;
	
	/// <summary>
	/// Returns the live row, not a copy, so changes a caller makes to its interpolators affect what
	/// updateInterpEffect advances.
	/// </summary>
	public IGInterpolatorArray[] getInterpolarArray(InterpEffectId effectID)
	{
		return mInterpWinZoomWinSymbols[(int)effectID];
	}
	
	/// <summary>
	/// The first call with a new frameCount updates every running column by deltaTime and caches
	/// whether any column was running, and later calls with the same frameCount return that cache.
	/// Because the state arrays start at zero, a first call with frameCount 0 skips the update and
	/// returns false.
	/// </summary>
	public bool updateInterpEffect(InterpEffectId effectID, float deltaTime, int frameCount)
	{
		if (mFrameCountEffects[(int)effectID] != frameCount)
		{
			mFrameCountEffects[(int)effectID] = frameCount;
			
			// isRunning is read before Update, so a column that finishes during this update still
			// reports true, and false comes on the next frame's call.
			bool isRunning = false;
			for (int i = 0; i < mInterpWinZoomWinSymbols[(int)effectID].Length; i++)
			{
				if (mInterpWinZoomWinSymbols[(int)effectID][i].isRunning)
				{
					isRunning = true;
					mInterpWinZoomWinSymbols[(int)effectID][i].Update(deltaTime);
				}
			}
			
			mIsEffectRunning[(int)effectID] = isRunning;
		}
		
		return mIsEffectRunning[(int)effectID];
	}
	
	/// <summary>
	/// Reads a column's value without advancing it, so the value reflects the last
	/// updateInterpEffect call. A columnNumber outside 0..4 throws IndexOutOfRangeException.
	/// </summary>
	public float getCurrentValue(InterpEffectId effectID, int columnNumber)
	{	
		return  mInterpWinZoomWinSymbols[(int)effectID][columnNumber].currentValue;	
	}
	
	/// <summary>
	/// Starts every column of the row at once; the staggering comes from the lead segments built in
	/// the constructor, not from this loop.
	/// </summary>
	public void startEffect(InterpEffectId effectID)
	{
		for (int i = 0; i < mInterpWinZoomWinSymbols[(int)effectID].Length; i++)
		{
			mInterpWinZoomWinSymbols[(int)effectID][i].Start();
		}
	}
	
}
