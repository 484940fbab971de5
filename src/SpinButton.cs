/*
 * Runs the main spin control. In reel mode it pays for a spin and starts the reels. In double mode
 * it asks for the wheel of fortune instead. The static isSpinning flag blocks further releases
 * until a spin or double game ends. isInDoubleMode chooses what a release does.
 * mPromoteToTheNextLevel keeps the girl's animation frozen during a level promotion. OnEnable and
 * OnDisable add and remove a matching set of event handlers. These handlers switch the label text,
 * the enabled and disabled UI objects, the girl effects and the Animator states.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

[RequireComponent(typeof(Animator))]
public class SpinButton : GButton {
    /// <summary>
    /// These values are passed as ints to the girl Animator's "State" parameter: Default is 0,
    /// DrinkingBooze is 1 and NoBooze is 2. Reordering them changes the animation that plays.
    /// </summary>
    public enum GirlAnimationState
    {
        Default,
        DrinkingBooze,
        NoBooze
    }
    public GameObject girlObject;

    private Animator girlAnimator;
    private Animator mAnimatorBtn;
    /// <summary>
    /// Latches true on the first press while the button's Animator is enabled. After that, the
    /// paytable events leave the button Animator alone.
    /// </summary>
    private bool mAnimatorDeactivated;

    public GameObject girlObjectEffects;
    private SpriteRenderer[] spriteRenderers;
    public TMPro.TextMeshPro spinLabelEnabled;
    public TMPro.TextMeshPro spinLabelPressed;
    public TMPro.TextMeshPro spinLabelDisabled;
    /// <summary>
    /// Being static, this flag is shared by every SpinButton and read through ISSpinning. It is set
    /// when a spin starts and cleared when a spin or double game ends.
    /// </summary>
    private static bool isSpinning = false;
    public GameObject uiSpinEnabled;
    public GameObject uiSpinDisabled;

    /// <summary>
    /// If its in double mode you dont spin the reels, you spin the wheel
    /// </summary>
    private bool isInDoubleMode=false;
    public Color pressedColor;
    public Color relessedColor;
    public HelperHand pressTheSpinHelper;

    /// <summary>
    /// Did this spin event lead to promoting the game the another scene
    /// </summary>
    private bool mPromoteToTheNextLevel=false;

    public static bool ISSpinning
    {
        get
        {
            return isSpinning; 
        }
    }

    private void Awake()
    {
        // Includes this object's own renderer if it has one. Press and release tint every cached
        // renderer.
        spriteRenderers = gameObject.GetComponentsInChildren<SpriteRenderer>();
    }

    private void OnEnable()
    {
        EventManager.StartListening(EventsInGame.SpinHasEnded, spinHasEndded);
        EventManager.StartListening(EventsInGame.PromoteLevelStarted, PromoteLevelStarted);
        EventManager.StartListening(EventsInGame.PromoteLevelEnded, PromoteLevelEnded);
        EventManager.StartListening(EventsInGame.PaytableOpened, PaytableOpened);
        EventManager.StartListening(EventsInGame.PaytableClosed, PaytableClosed);
        EventManager.StartListening(EventsInGame.StartDoubleGame, StartDoubleGame);
        EventManager.StartListening(EventsInGame.WheelIsInPostion, WheelIsInPostion);
        EventManager.StartListening(EventsInGame.DoubleGameEndedYouLost, DoubleGameEnded);
        EventManager.StartListening(EventsInGame.DoubleGameEndedYouWon, DoubleGameEnded);
        EventManager.StartListening(EventsInGame.DoubleGameCollected, DoubleGameEnded);
        EventManager.StartListening(EventsInGame.SpinWheelFromTestButon, SpinWheelFromTestButon);
        EventManager.StartListening(EventsInGame.WinFromSpinEvent, SetSpinLabels);

        // Every enable shows the effects and the enabled UI, whatever the spin state is.
        girlObjectEffects.SetActive(true);
        enableSpinUiBut(true);
    }

    private void OnDisable()
    {
        EventManager.StopListening(EventsInGame.SpinHasEnded, spinHasEndded);
        EventManager.StopListening(EventsInGame.PromoteLevelStarted, PromoteLevelStarted);
        EventManager.StopListening(EventsInGame.PromoteLevelEnded, PromoteLevelEnded);
        EventManager.StopListening(EventsInGame.PaytableOpened, PaytableOpened);
        EventManager.StopListening(EventsInGame.PaytableClosed, PaytableClosed);
        EventManager.StopListening(EventsInGame.StartDoubleGame, StartDoubleGame);
        EventManager.StopListening(EventsInGame.WheelIsInPostion, WheelIsInPostion);
        EventManager.StopListening(EventsInGame.DoubleGameEndedYouLost, DoubleGameEnded);
        EventManager.StopListening(EventsInGame.DoubleGameEndedYouWon, DoubleGameEnded);
        EventManager.StopListening(EventsInGame.DoubleGameCollected, DoubleGameEnded);
        EventManager.StopListening(EventsInGame.SpinWheelFromTestButon, SpinWheelFromTestButon);
        EventManager.StopListening(EventsInGame.WinFromSpinEvent, SetSpinLabels);

    }

    // Use this for initialization
    public override void Start () {
        base.Start();
        girlAnimator = girlObject.GetComponent<Animator>();
        mAnimatorBtn = gameObject.GetComponent<Animator>();
        // Picks FREE or SPIN from the saved free-spin count before the first spin.
        SetSpinLabels();
    }

    public void DisableAnimator()
    {
        mAnimatorBtn.enabled = false;
    }

    public void PaytableOpened()
    {
        // Paytable open sets button state 1 and close sets state 0. Close also re-enables the
        // Animator in case DisableAnimator turned it off.
        if (!mAnimatorDeactivated)
            mAnimatorBtn.SetInteger("state", 1);
    }

    public void PaytableClosed()
    {
        if (!mAnimatorDeactivated)
        {
            mAnimatorBtn.enabled = true;
            mAnimatorBtn.SetInteger("state", 0);
        }
    }

    public override void OnEventPressed()
    {
        base.OnEventPressed();
        foreach (SpriteRenderer sr in spriteRenderers)
        {
            sr.color = pressedColor;
        }
        girlObjectEffects.SetActive(true);
        // The first press while the Animator runs switches it to state 1 and sets the latch, so
        // later paytable events no longer change it.
        if (mAnimatorBtn.enabled)
        {
            mAnimatorDeactivated = true;
            mAnimatorBtn.SetInteger("state", 1);
        }
    }

    public override void OnEventReleased(bool pointerInsideButtonArea)
    {
        base.OnEventReleased(pointerInsideButtonArea);
        foreach (SpriteRenderer sr in spriteRenderers)
        {
            sr.color = relessedColor;
        }

        if (pointerInsideButtonArea)
        {
            // All releases during a spin are ignored. The only path that starts a spin is a
            // release inside the button while nothing is spinning.
            if (isInDoubleMode == false)
            {
                if (isSpinning == false)
                {
                    pressTheSpinHelper.stopHelperHand();
                    //Check if player has enough money 
                    if (Singleton<CoinManager>.Instance.GetCoinForSpin())
                    {
                        SetSpinLabels();
                        girlObjectEffects.SetActive(false);
                        // The flag is set before the reel coroutine starts, so a second release
                        // during the same spin finds it already true.
                        isSpinning = true;
                        StartCoroutine(Singleton<GReelsController>.Instance.Spin());
                        EventManager.TriggerEvent(EventsInGame.SpinHasStarted);
                        girlAnimator.SetInteger("State", (int)GirlAnimationState.DrinkingBooze);
                        enableSpinUiBut(false);
                    }
                    else
                    {
                        // Without enough coins, the girl plays the NoBooze animation and the
                        // out-of-credit panel opens. isSpinning stays false, so the player can try
                        // again.
                        girlAnimator.SetInteger("State", (int)GirlAnimationState.NoBooze);
                        Singleton<OutOfCreditPopUp>.Instance.ShowOutOfcreditPannel();
                    }
                }
            }
            else
            {
                // In double mode the button starts no reels. It raises StartSpinWheelOfFortune,
                // and a DoubleGame end event releases the flag again.
                if (isSpinning == false)
                {
                    girlObjectEffects.SetActive(false);
                    pressTheSpinHelper.stopHelperHand();
                    EventManager.TriggerEvent(EventsInGame.StartSpinWheelOfFortune);
                    isSpinning = true;
                    enableSpinUiBut(false);
                }
            }
        }
    }


    void spinHasEndded()
    {
        isSpinning = false;
        // The controls come back only when no mini game line is pending (index -1) and no scene
        // promotion is about to happen. Otherwise they stay disabled for those flows.
        if(Singleton<GReelsController>.Instance.mMiniGameLineIndex == -1  && !Singleton<ExperienceBootleScale>.Instance.AboutToPromoteScene)
        { 
            girlObjectEffects.SetActive(true);
            enableSpinUiBut(true);
        }

        // During a promotion the girl Animator is disabled, and PromoteLevelEnded sets it back to
        // Default itself.
        if (!mPromoteToTheNextLevel)
        {
            girlAnimator.SetInteger("State", (int)GirlAnimationState.Default);
        }
    }

    public void PromoteLevelStarted()
    {
        // Pauses the girl and marks the promotion so that a spin ending meanwhile does not reset
        // her state.
        girlAnimator.enabled = false;
        mPromoteToTheNextLevel = true;
    }

    public void PromoteLevelEnded()
    {
        // Uses the same conditions as a spin end, plus no spin still running, before it turns the
        // controls back on.
        if (Singleton<GReelsController>.Instance.mMiniGameLineIndex == -1 && !Singleton<ExperienceBootleScale>.Instance.AboutToPromoteScene && isSpinning==false)
        {
            girlObjectEffects.SetActive(true);
            enableSpinUiBut(true);
        }
        girlAnimator.enabled = true;
        girlAnimator.SetInteger("State", (int)GirlAnimationState.Default);
        mPromoteToTheNextLevel = false;
    }

    void StartDoubleGame()
    {
        // All three labels read DOUBLE at size 3.62, smaller than the 5.5 used for SPIN and FREE.
        // The controls stay disabled until WheelIsInPostion.
        isInDoubleMode = true;

        spinLabelEnabled.text = "DOUBLE";
        spinLabelEnabled.fontSize = 3.62f; 

        spinLabelPressed.text = "DOUBLE";
        spinLabelPressed.fontSize = 3.62f;

        spinLabelDisabled.text = "DOUBLE";
        spinLabelDisabled.fontSize = 3.62f;

        girlObjectEffects.SetActive(false);
        enableSpinUiBut(false);
    }

    void WheelIsInPostion()
    {
        girlObjectEffects.SetActive(true);
        enableSpinUiBut(true);
    }

    void DoubleGameEnded()
    {
        // A lost, won or collected double game all end here. SetSpinLabels restores the SPIN or
        // FREE text and size, and the flag set when the wheel spin started is cleared.
        SetSpinLabels();
        isInDoubleMode = false;
        girlObjectEffects.SetActive(true);
        enableSpinUiBut(true);
        isSpinning = false;
    }

    void SpinWheelFromTestButon()
    {
        // This fakes a release inside the button, so a test wheel spin goes through the same path
        // as a player tap, including the base GButton release.
        OnEventReleased(true);
    }

    void enableSpinUiBut(bool enable)
    {
        if (enable)
        {
            uiSpinEnabled.SetActive(true);
            uiSpinDisabled.SetActive(false);
        }
        else
        {
            uiSpinEnabled.SetActive(false);
            uiSpinDisabled.SetActive(true);
        }
    }

    public override void SetButtonActive(bool value)
    {
        base.SetButtonActive(value);
        // Keeps the enabled and disabled UI objects in step with the base button's active state.
        enableSpinUiBut(value);
    }

    void SetSpinLabels()
    {
        // FREE shows while saved FreeSpins is above 0, and SPIN shows otherwise. Both use size
        // 5.5, which undoes the smaller DOUBLE size. This runs at Start, on WinFromSpinEvent,
        // before each paid spin and when a double game ends.
        if (GameDataManager.persData.FreeSpins > 0)
        {
            spinLabelEnabled.text = "FREE";
            spinLabelEnabled.fontSize = 5.5f;

            spinLabelPressed.text = "FREE";
            spinLabelPressed.fontSize = 5.5f;

            spinLabelDisabled.text = "FREE";
            spinLabelDisabled.fontSize = 5.5f;
        }
        else
        {
            spinLabelEnabled.text = "SPIN";
            spinLabelEnabled.fontSize = 5.5f;

            spinLabelPressed.text = "SPIN";
            spinLabelPressed.fontSize = 5.5f;

            spinLabelDisabled.text = "SPIN";
            spinLabelDisabled.fontSize = 5.5f;
        }
    }
}
