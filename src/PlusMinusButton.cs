/*
 * Bet plus and minus buttons, each holding references to both buttons of the pair and their idle
 * animators. Pressing either changes the bet through BetLinesManager. The first press turns off
 * both animators and sets mAnimatorDeactivated on both buttons, which stops later events from
 * re-enabling them. Spin, paytable and double-game start events pause the animators. SpinHasEnded
 * turns them back on only when mMiniGameLineIndex is -1 and neither button was pressed.
 */
using System;
using UnityEngine;

/// <summary>
/// Plus minus button is used both for increasing and decreasing type of bet
/// </summary>
public class PlusMinusButton : GButton {
	
	/// <summary>
	/// Type of the plus/minus button
	/// </summary>
	public PlusMinusTyepe mType;
	public GameObject mBtnPlus;
	public GameObject mBtnMinus;
	private Animator mBtnPlusAnimator;
	private Animator mBtnMinusAnimator;

	/// <summary>
	/// Set on both buttons by the first press on either. Once true, the spin and paytable handlers
	/// leave the animators alone.
	/// </summary>
	public bool mAnimatorDeactivated;
	
	
	private void Awake()
	{
	}
	
	  private void OnEnable()
    {
        EventManager.StartListening(EventsInGame.SpinHasStarted, SpinHasStarted);
        EventManager.StartListening(EventsInGame.SpinHasEnded, SpinHasEnded);
		EventManager.StartListening(EventsInGame.PaytableOpened, SpinHasStarted);
        EventManager.StartListening(EventsInGame.PaytableClosed, SpinHasEnded);
		EventManager.StartListening(EventsInGame.StartDoubleGame, SpinHasStarted);
	}
    
    private void OnDisable()
    {
        EventManager.StopListening(EventsInGame.SpinHasStarted, SpinHasStarted);
        EventManager.StopListening(EventsInGame.SpinHasEnded, SpinHasEnded);
        EventManager.StopListening(EventsInGame.PaytableOpened, SpinHasStarted);
        EventManager.StopListening(EventsInGame.PaytableClosed, SpinHasEnded);
        EventManager.StopListening(EventsInGame.StartDoubleGame, SpinHasStarted);
    }
	
	public override void Start () {
		base.Start();
		mBtnPlusAnimator = mBtnPlus.GetComponent<Animator>();
		mBtnMinusAnimator = mBtnMinus.GetComponent<Animator>();
	}
	
	/// <summary>
	/// changes the bet
	/// </summary>
	public override void OnEventPressed()
	{

		base.OnEventPressed();
		// Checking only the plus animator suffices because the shown code switches both animators
		// together each time.
		if(mBtnPlusAnimator.enabled){
			mBtnPlus.GetComponent<PlusMinusButton>().mAnimatorDeactivated = true;
			mBtnMinus.GetComponent<PlusMinusButton>().mAnimatorDeactivated = true;
			mBtnPlusAnimator.enabled = false;
			mBtnMinusAnimator.enabled = false;
			mBtnPlus.GetComponent<PlusMinusButton>().SetPressed(false);
			mBtnMinus.GetComponent<PlusMinusButton>().SetPressed(false);
		}

		base.OnEventPressed();
		if(mType == PlusMinusTyepe.betPlus){
			Singleton<BetLinesManager>.Instance.ChangeBet(true);
		}else if(mType == PlusMinusTyepe.betMinus){
			Singleton<BetLinesManager>.Instance.ChangeBet(false);
		}

	}
	
		public void SpinHasStarted(){
		if(!mAnimatorDeactivated){
			mBtnPlusAnimator.enabled = false;
			mBtnMinusAnimator.enabled = false;
			mBtnPlus.GetComponent<PlusMinusButton>().SetPressed(false);
			mBtnMinus.GetComponent<PlusMinusButton>().SetPressed(false);	
		}
	}
	
		public void SpinHasEnded(){
		// The pause also applies while the paytable or double game is open, since those events
		// reuse these handlers.
		if(Singleton<GReelsController>.Instance.mMiniGameLineIndex == -1 && !mAnimatorDeactivated){
			mBtnPlusAnimator.enabled = true;
			mBtnMinusAnimator.enabled = true;
		}
	}
}
