/*
 * Drives the experience bottle: a juice fill from 0 to 1, shown through a material crop value and
 * a percentage label, animated each frame toward the fraction ExperienceManager reports.
 * UpdateExperience sets a new target and speed, and Update steps displayedValue toward it. A
 * target below the previous one means a level was gained, so the fill runs up to 1, triggers the
 * level-up celebration, then restarts from 0. Coroutines reset the level display and animator
 * state on timers, and the AboutTo flags tell BigWinController when a level change is under way.
 * It also shows the free-spin count.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ExperienceBootleScale : Singleton<ExperienceBootleScale>
{

	public Material juiceMaterial;
	public TextMeshPro mJuicePercentage;
	public TextMeshPro mCurrentLevel;
	public TextMeshPro mFreeSpinsLabel;
	public GameObject freeSpinsObj;
	public GameObject starFishFalling;
	public GameObject starFishErruption;
    public AudioSource SoundJuiceRise;

    private ParticleSystem starFishFallingPS;
	private ParticleSystem starFishErruptionPS;

	private Animator bottleJuiceAnim;
	/// <summary>
	/// startValue, endValue and displayedValue are fractions of the level in 0..1; displayedValue
	/// is the one drawn.
	/// </summary>
	private float startValue;
	private float endValue;
	private float displayedValue;
	private bool mUpdateExperience;
    private bool mAboutToLevelUp;
    private bool mAboutToPromoteLevel;
    private bool mAboutToPromoteScene;

    private int animatorStateIdHash;
    private int animatorIsFreeSpinHash;

	/// <summary>
	/// Fill fraction per second used while animating.
	/// </summary>
	float mExperienceSpeed = 0.1f;

    public bool AboutToPromoteLevel{
        get{return mAboutToPromoteLevel;}
    }

    public bool AboutToLevelUp
    {
        get{return mAboutToLevelUp;}
    }

    public bool AboutToPromoteScene{
        get{ return mAboutToPromoteScene;}
        set{ mAboutToPromoteScene = value;}
    }

    private bool startWasCalled;
	void Start ()
	{
        startWasCalled = true;
		// All three values equal the stored progress, so the bottle starts still, with no
		// animation.
		startValue = endValue = displayedValue = ExperienceManager.Instance.GetCurentExperienceProcent ();
		// F2 keeps two decimals, so 0.4567 shows as 45.67%.
		mJuicePercentage.text = (displayedValue * 100).ToString ("F2") + "%";
		juiceMaterial.SetFloat ("_yCropValue", displayedValue);

		mCurrentLevel.text = "Level " + ExperienceManager.Instance.GetCurentLevelPerChosenScene ();

		if (GameDataManager.persData.FreeSpins > 0) {
			freeSpinsObj.gameObject.SetActive (true);
			mFreeSpinsLabel.text = GameDataManager.persData.FreeSpins+"X";
			bottleJuiceAnim.SetBool(animatorIsFreeSpinHash, true);
			bottleJuiceAnim.Play ("FreeSpinsAvailable");
		}
	}

	void OnEnable ()
	{
		EventManager.StartListening (EventsInGame.ExperienceHasChanged, UpdateExperience);
		EventManager.StartListening (EventsInGame.WinFromSpinEvent, WinFromSpinEvent);
		EventManager.StartListening (EventsInGame.SpinHasStarted, SpinHasStarted);
        EventManager.StartListening (EventsInGame.PromoteToNextScene, PromoteToNextScene);

		// OnEnable runs before Start on first enable, so this block only refreshes the bottle on
		// later re-enables.
		if (startWasCalled) {
			juiceMaterial.SetFloat ("_yCropValue", ExperienceManager.Instance.GetCurentExperienceProcent());
			if (GameDataManager.persData.FreeSpins > 0) {
				freeSpinsObj.gameObject.SetActive (true);
				mFreeSpinsLabel.text = GameDataManager.persData.FreeSpins+"X";

				bottleJuiceAnim.SetBool(animatorIsFreeSpinHash, true);
				bottleJuiceAnim.Play ("FreeSpinsAvailable");
			}
		}

	}

	void OnDisable ()
	{
		EventManager.StopListening (EventsInGame.ExperienceHasChanged, UpdateExperience);
		EventManager.StopListening (EventsInGame.WinFromSpinEvent, WinFromSpinEvent);
		EventManager.StopListening (EventsInGame.SpinHasStarted, SpinHasStarted);
        EventManager.StopListening (EventsInGame.PromoteToNextScene, PromoteToNextScene);
	}

    public override void Awake ()
    {
        base.Awake ();

        // Hashes and components are cached here because Start, OnEnable and the handlers all use
        // them.
        animatorStateIdHash = Animator.StringToHash ("state");
        animatorIsFreeSpinHash = Animator.StringToHash("isFreeSpin");
        bottleJuiceAnim = gameObject.GetComponent<Animator>();
        starFishFallingPS = starFishFalling.GetComponentInChildren<ParticleSystem>();
        starFishErruptionPS = starFishErruption.GetComponentInChildren<ParticleSystem>();
    }

	void Update ()
	{
		UpdateExperienceIncreased ();
	}

	void UpdateExperience ()
	{
        // Clears any level-up animator state and eruption left from a previous change before the
        // new one starts.
        ForceResetLevel();

		startValue = endValue;
		endValue = ExperienceManager.Instance.GetCurentExperienceProcent ();
        mAboutToLevelUp = false;

		// A lower target means the level wrapped, so the speed covers the rest of the way to 1
		// plus the new target, and displayedValue stays where it is. Example: at 0.8 with a new
		// target of 0.2, the distance 0.2+1-0.8 = 0.4 is spread over CoinManager.mTimeUpdateCoins.
		if (endValue < startValue) {
			mExperienceSpeed = Mathf.Abs (endValue + 1f - displayedValue) / CoinManager.mTimeUpdateCoins;
		} else {
			mExperienceSpeed = Mathf.Abs (endValue - startValue) / CoinManager.mTimeUpdateCoins;
			// A plain rise restarts from the previous target at a speed that closes the gap in
			// mTimeUpdateCoins seconds. Only this branch plays the rise sound.
			displayedValue = startValue;

            PlaySoundJuiceRise();
		}

	}

    void PlaySoundJuiceRise(){
        if(!SoundManager.MUTE){
            SoundJuiceRise.Play();
        }
    }

	void UpdateLevel ()
	{

		// While a scene promotion is pending, the level-up message, reset and animation are
		// skipped; the scene-promotion coroutine resets the fill instead.
		if(!mAboutToPromoteScene){
		
			BigWinController.Instance.ShowLevelUp ();

			// Started by name so that PromoteToNextScene can stop it with StopCoroutine(string).
			StartCoroutine("ResetLevelProperties");


			bottleJuiceAnim.SetInteger (animatorStateIdHash, 1);
			starFishErruptionPS.Play ();
		}
	}


    void PromoteToNextScene(){
        mAboutToPromoteScene = true;
        StartCoroutine(ResetLevelPropertiesAtScenePromote ());
        // Stops a pending level reset so only the scene-promotion reset runs.
        StopCoroutine("ResetLevelProperties");
    }

	IEnumerator ResetLevelProperties ()
	{
		yield return new WaitForSeconds (3f);
		// Zeroing the fill puts endValue above displayedValue, so UpdateExperienceIncreased then
		// rises from 0 to the new target.
		displayedValue = 0;
		UpdateJuicePercentage ();
		mCurrentLevel.text = "Level " + ExperienceManager.Instance.GetCurentLevelPerChosenScene ();
		starFishErruptionPS.Stop ();
		// Ends the promotion raised in UpdateExperienceIncreased. Clearing mAboutToPromoteLevel
		// lets BigWinController show win messages again.
		EventManager.TriggerEvent(EventsInGame.PromoteLevelEnded);
        mAboutToPromoteLevel = false;
        yield return new WaitForSeconds (3f);
		bottleJuiceAnim.SetInteger (animatorStateIdHash, 0);
	}

    /// <summary>
    /// Same reset as ResetLevelProperties, but on a 1 s then 2 s schedule and without raising
    /// PromoteLevelEnded.
    /// </summary>
    IEnumerator ResetLevelPropertiesAtScenePromote ()
    {
        yield return new WaitForSeconds (1f);
        bottleJuiceAnim.SetInteger (animatorStateIdHash, 1);

        yield return new WaitForSeconds (2f);
        displayedValue = 0;
        UpdateJuicePercentage ();
        mCurrentLevel.text = "Level " + ExperienceManager.Instance.GetCurentLevelPerChosenScene ();
        starFishErruptionPS.Stop ();
        mAboutToPromoteLevel = false;
        yield return new WaitForSeconds (3f);
        bottleJuiceAnim.SetInteger (animatorStateIdHash, 0);
    }

    public void ForceResetLevel ()
    {
        // Reads the parameter by name; it is the same state parameter that animatorStateIdHash
        // refers to.
        if (bottleJuiceAnim != null && bottleJuiceAnim.GetInteger ("state") == 1) {
            bottleJuiceAnim.SetInteger (animatorStateIdHash, 0);
        }
        starFishErruptionPS.Stop ();
    }

	IEnumerator ResetIncreaseExperienceAnim ()
	{
		yield return new WaitForSeconds (2.1f);
		starFishFallingPS.Stop ();
		mUpdateExperience = false;
	}

	public void UpdateExperienceIncreased ()
	{
	
		// displayedValue is above the target only after a wrap, so the fill first runs up to 1.
		if (endValue < displayedValue) {
			// At the top the fill holds at 1. mAboutToLevelUp makes UpdateLevel run once, and the
			// flag stays true until the next UpdateExperience.
			if (displayedValue >= 1) {
				displayedValue = 1f;
				starFishFallingPS.Stop ();
				UpdateJuicePercentage ();

				if (!mAboutToLevelUp) {
					mAboutToLevelUp = true;
					UpdateLevel ();
				}

			} else {

                // PromoteLevelStarted is raised once per wrap, on the first frame of the climb.
                if(!mAboutToPromoteLevel){

					EventManager.TriggerEvent(EventsInGame.PromoteLevelStarted);
                    mAboutToPromoteLevel = true;
                }

				displayedValue += Time.deltaTime * mExperienceSpeed;

				UpdateJuicePercentage ();
				UpdateStarfishFallingWin ();
			}
		} else if (endValue > displayedValue) {
			// With zero speed the fill jumps straight to the target.
			if (mExperienceSpeed == 0) {
				displayedValue = endValue;
			}
			displayedValue += Time.deltaTime * mExperienceSpeed;
			// Clamped so that a long frame cannot overshoot the target.
			if (displayedValue > endValue) {
				displayedValue = endValue;
			}
			UpdateJuicePercentage ();
			UpdateStarfishFallingWin ();
		} else {
			// At the target, the falling starfish and the rise sound stop; this runs on every idle
			// frame.
			starFishFallingPS.Stop();
			SoundJuiceRise.Stop();
		}
	}

	public void UpdateJuicePercentage ()
	{
		mJuicePercentage.text = (displayedValue * 100).ToString ("F2") + "%";
		juiceMaterial.SetFloat ("_yCropValue", displayedValue);
	}

	public void UpdateStarfishFallingWin ()
	{
		// Runs on each frame of a rise. The flag lets only one 2.1 s burst start at a time, and
		// none starts when the reward type is SpinYesWin.
		if (!mUpdateExperience && ExperienceManager.mCurrentEventRewardedType != EventsRewardedType.SpinYesWin) {
			starFishFallingPS.Play ();
			mUpdateExperience = true;
			StartCoroutine (ResetIncreaseExperienceAnim ());
		}
	}

	void WinFromSpinEvent(){
		// Only shows the count; hiding waits for the next spin start.
		if (GameDataManager.persData.FreeSpins > 0) {
			freeSpinsObj.gameObject.SetActive (true);
			mFreeSpinsLabel.text = GameDataManager.persData.FreeSpins+"X";

			bottleJuiceAnim.SetBool(animatorIsFreeSpinHash, true);
		}
	}

	void SpinHasStarted(){
		if (GameDataManager.persData.FreeSpins > 0) {
			freeSpinsObj.gameObject.SetActive (true);
			mFreeSpinsLabel.text = GameDataManager.persData.FreeSpins+"X";

			bottleJuiceAnim.SetBool(animatorIsFreeSpinHash, true);
		} else {
			freeSpinsObj.gameObject.SetActive (false);
			bottleJuiceAnim.SetBool(animatorIsFreeSpinHash, false);
		}
	}

	public void ShowStarfishesEruption ()
	{
		starFishErruptionPS.Play ();
	}

	public void StopStarfishesErution ()
	{
		starFishErruptionPS.Stop ();
	}
}
