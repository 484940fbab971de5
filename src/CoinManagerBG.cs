using UnityEngine;
using TMPro;

/// <summary>
/// Counts the shown coin total up to the accumulated bonus win.
/// </summary>
public class CoinManagerBG : Singleton<CoinManagerBG> {

	public TextMeshPro mToatalCoins_TM;
	public ParticleSystem coninsAddedParticlesSistem;
	private float displayedCredit;
	public static float mChangeAmount;
	private int bonusGameWin;
	private float countCoinsSpeed = 1000f;

	//! \brief initialization function performed by Unity
	//! \return void
	void Start()
	{
		displayedCredit = 0;
		mToatalCoins_TM.text = "X" + displayedCredit;
	}

	public static float mTimeUpdateCoins = 2f;

	//! \brief update function performed by Unity
	//! \return void
	public void Update()
	{
		UpdateCoinCredit();
	}

	void OnEnable()
	{
		EventManager.StartListening (EventsInGame.BonusGameWin, BonusGameWin);
	}

	void OnDisable()
	{
		EventManager.StopListening (EventsInGame.BonusGameWin, BonusGameWin);
	}
	
	//! \brief manages updates to the accumulated credit and prints the new credit total
	//! \param int changeAmount - the amount that the accumulated credit changes
	//! \return bool - if the update occurred condition
	public bool AddBonusWinCoin(int changeAmount)
	{
		if(changeAmount > 0){
			bonusGameWin += changeAmount;
			coninsAddedParticlesSistem.Play();
			// Any positive win is counted up in mTimeUpdateCoins seconds, for example 500 in 2
			// seconds is 250 per second.
			countCoinsSpeed = changeAmount/mTimeUpdateCoins;
		}
		return true;
	}

	//! \brief interpolates the displayed credit towards the accumulated bonus win
    //! \return void  
    public void UpdateCoinCredit()
	{
		// If the shown value is above the target, it snaps down at once with no counting.
		if(bonusGameWin < displayedCredit)
		{	
			countCoinsSpeed = 0f;
			coninsAddedParticlesSistem.Stop();
			displayedCredit = (int)bonusGameWin;
			mToatalCoins_TM.text = "X" + bonusGameWin;
		}
		else if(bonusGameWin > displayedCredit)
		{
			// At speed zero the value jumps straight to the target.
			if(countCoinsSpeed == 0){
				displayedCredit = bonusGameWin;
			}

			displayedCredit += (Time.deltaTime * countCoinsSpeed );
			
			// The shown number is also capped at the player's total credit.
			if(displayedCredit > GameDataManager.GetTotalCredit())
			{
				coninsAddedParticlesSistem.Stop();
				displayedCredit = GameDataManager.GetTotalCredit();
			}
			// F0 shows whole coins while the float keeps its fraction.
			mToatalCoins_TM.text = "X" + displayedCredit.ToString("F0");
		}
		else
			countCoinsSpeed = 0f;
	}

	//! \brief adds the last collected multiplier to the bonus win
	public void BonusGameWin()
	{
			AddBonusWinCoin (Singleton<BonusGamePayout>.Instance.GetLastCollectedMultiplier ());
	}
}
