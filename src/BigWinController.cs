/*
 * Shows celebration messages over the slot reels by picking one HappyMessageController and pairing
 * its text with particles and a random sound. It listens to spin, bonus, level and scene events
 * through EventManager. curentState and curentMessageController record what is on screen, so later
 * events can reuse, replace or keep that message. Timed hiding runs as coroutines, and a newer
 * message cancels an older message's timer with StopAllCoroutines. ExperienceBootleScale calls
 * ShowLevelUp directly, and its AboutToLevelUp and AboutToPromoteLevel flags hold back win
 * messages while the bottle is heading to a level change.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class BigWinController : Singleton<BigWinController>
{
    /// <summary>
    /// Multiplier on the current bet. With a bet of 10, a spin must win more than 450 to count as a
    /// big win; exactly 450 does not.
    /// </summary>
    public const int BIG_WIN_TRESHOLD = 45;

    public HappyMessageController[] mMessageControllers;
    public ParticleSystem coinSpringPartSystm;
    public ParticleSystem confetyPartSystmFreeSpins;
    public ParticleSystem confetyPartSystmChangeScene;
    public ExperienceBootleScale expBootleScale;
    public AudioClip[] SoundsBigWinClips;
    public AudioSource SoundBigWin;
    public GameRate gameRate;

    /// <summary>
    /// Controller showing the current message, or null when none is up. Every show path reuses it
    /// if set, so a new message replaces the text in place.
    /// </summary>
    HappyMessageController curentMessageController;

    BingWinState curentState;

    /// <summary>
    /// What the current message celebrates. PromoteToNextScene is kept through spin starts and
    /// level ups, which check for it and do nothing.
    /// </summary>
    enum BingWinState {
        None,
        PromoteToNextScene,
        LevelUp,
        BigWin,
        BonusGame,
        FreeSpins
    }

    void OnEnable()
    {
        EventManager.StartListening (EventsInGame.SpinHasStarted, SpinHasStarted);
        EventManager.StartListening (EventsInGame.SpinHasEnded, SpinHasEnded);
        EventManager.StartListening (EventsInGame.TriggerBonusGame, TriggerBonusGame);
        EventManager.StartListening (EventsInGame.BonusGameFastLoadingFinished, HideBonusGame);
        EventManager.StartListening (EventsInGame.PromoteToNextScene, PromoteToNextScene);
        EventManager.StartListening (EventsInGame.ExperienceHasChanged, UpdateExperience);
        EventManager.StartListening (EventsInGame.MainMenuOpenedFromScene, HideLeveUpMessage);
        // Starting the double game clears any shown win message the same way a spin start does.
        EventManager.StartListening (EventsInGame.StartDoubleGame, SpinHasStarted);
        EventManager.StartListening (EventsInGame.DoubleGameEndedYouWon, ShowRateButton);
    }

    void OnDisable()
    {
		
        EventManager.StopListening (EventsInGame.SpinHasStarted, SpinHasStarted);
        EventManager.StopListening (EventsInGame.SpinHasEnded, SpinHasEnded);
        EventManager.StopListening (EventsInGame.TriggerBonusGame, TriggerBonusGame);
        EventManager.StopListening (EventsInGame.BonusGameFastLoadingFinished, HideBonusGame);
        EventManager.StopListening (EventsInGame.PromoteToNextScene, PromoteToNextScene);
        EventManager.StopListening (EventsInGame.ExperienceHasChanged, UpdateExperience);
        EventManager.StopListening (EventsInGame.MainMenuOpenedFromScene, HideLeveUpMessage);
        EventManager.StopListening (EventsInGame.StartDoubleGame, SpinHasStarted);
        EventManager.StopListening (EventsInGame.DoubleGameEndedYouWon, ShowRateButton);

		// Requires at least three message controllers; all three are hidden whenever this object
		// is disabled.
		mMessageControllers[0].gameObject.SetActive(false);
		mMessageControllers[1].gameObject.SetActive(false);
		mMessageControllers[2].gameObject.SetActive(false);
    }

    void Start(){
        // This subscription lasts from Start to OnDestroy, so unlike the others it stays in place
        // while the object is disabled.
        EventManager.StartListening (EventsInGame.WinFromFeatureGameEvent, WinFromBonusGameEvent);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        EventManager.StopListening (EventsInGame.WinFromFeatureGameEvent, WinFromBonusGameEvent);
    }

    void SpinHasStarted(){
        HideBigWinAtSpinStarted ();
    }

    void SpinHasEnded(){

        // Runs only when nothing else is shown, no mini game was entered and the bottle is not
        // about to level up or promote; otherwise the spin ends with no message.
        if(curentState == BingWinState.None && (GReelsController.Instance.mReelsPayout.EnterMiniGameID == 0)
            && !expBootleScale.AboutToPromoteLevel && !expBootleScale.AboutToLevelUp)
        {
            // Free spins take precedence over a big win, so a spin that awards both shows only the
            // free spins message.
            if(GReelsController.Instance.mReelsPayout.mCurentSpinFreeSpinsNumber > 0)
            {

                curentState = BingWinState.FreeSpins;

                // Random.Range with ints excludes its upper bound, so this picks any controller
                // but the last: with three, index 0 or 1.
                curentMessageController = mMessageControllers[UnityEngine.Random.Range(0, mMessageControllers.Length-1)];
                curentMessageController.ShowMessage("You Won\n"+ GReelsController.Instance.mReelsPayout.mCurentSpinFreeSpinsNumber +"X Free Spins!");
                confetyPartSystmFreeSpins.Play();

                PlayHapySoundSound();
                // Both win messages clear after 4.5 s unless a spin start cancels them first.
                StartCoroutine(HideBigWin(4.5f));

            }else if(GamesClasses.ReelsPayout.getLastSpinWinAmount() > GameDataManager.persData.CurentBet * BIG_WIN_TRESHOLD)
            {
                curentState = BingWinState.BigWin;

                curentMessageController = mMessageControllers[UnityEngine.Random.Range(0, mMessageControllers.Length-1)];

                curentMessageController.ShowMessage("Big Win !");
                coinSpringPartSystm.Play();

                PlayHapySoundSound();
                StartCoroutine(HideBigWin(4.5f));
            }
        }
    }

    void PlayHapySoundSound(){
        
        // The upper bound here is Length, so every clip can be picked.
        int nr = UnityEngine.Random.Range (0, SoundsBigWinClips.Length);

        SoundBigWin.clip = SoundsBigWinClips [nr];

        // The clip is swapped even while the source plays, but Play is only called when it is idle
        // and sound is not muted.
        if(!SoundBigWin.isPlaying && !SoundManager.MUTE){
            SoundBigWin.Play();
        }
    }

    IEnumerator HideBigWin(float waitTime){
        yield return new WaitForSeconds (waitTime);

        // A spin start or another hide may have cleared the message already; in that case nothing
        // is reset.
        if(curentMessageController != null){
            
            coinSpringPartSystm.Stop();
            confetyPartSystmFreeSpins.Stop();
            confetyPartSystmChangeScene.Stop();

            curentMessageController.HideMessage();
            curentMessageController = null;

            curentState = BingWinState.None;
        }
    }

    void HideBigWinAtSpinStarted(){
        
        // A new-slot message survives spin starts.
        if (curentState != BingWinState.PromoteToNextScene) {
            
            if (curentMessageController != null) {

                // Cancels pending HideBigWin and ShowMaxBetIncreased timers so they cannot act on
                // a later message.
                StopAllCoroutines ();

                coinSpringPartSystm.Stop ();
                confetyPartSystmFreeSpins.Stop ();
                confetyPartSystmChangeScene.Stop ();

                curentMessageController.HideMessage ();
                curentMessageController = null;

                curentState = BingWinState.None;
            }
        }
    }

    void TriggerBonusGame(){

        // Delays the message so it appears 3.8 s before the wait time reported for the bonus start
        // ends.
        Invoke ("triggerBonusGame", GReelsController.Instance.mWinSymbolsAnimations.getStartBonusGameWaitTime() - 3.8f);
    }

    void triggerBonusGame(){
        
        // No hide timer is started; the message stays until BonusGameFastLoadingFinished calls
        // HideBonusGame.
        StopAllCoroutines ();

        if(curentMessageController == null)
        {
            curentMessageController = mMessageControllers[UnityEngine.Random.Range(0, mMessageControllers.Length-1)];
        }
        curentMessageController.ShowMessage("TREASURE HUNT!");

        expBootleScale.ShowStarfishesEruption ();
        curentState = BingWinState.BonusGame;

        PlayHapySoundSound();
    }

    void HideBonusGame(){
        
        if(curentMessageController != null)
        {
            curentMessageController.HideMessage();
            expBootleScale.StopStarfishesErution ();
            curentMessageController = null;
            curentState = BingWinState.None;
        }
    }

    void WinFromBonusGameEvent(){
        if(curentMessageController == null)
        {
            // Falls back to the third controller rather than a random one.
            curentMessageController = mMessageControllers[2];
        }

        // Asks for a rating only when the game is not yet rated on the store and the bonus
        // tutorial is off. That message stays 10.5 s instead of 5.5 s.
        if (!Singleton<GameDataManager>.Instance.IsGameRatedOnStore () && !BonusTutorialController.IsTutorialOn) {
            curentMessageController.ShowMessage ("Awesome!\n<size=0.9>Please Rate Us!</size>");
            StartCoroutine (HideBigWin (10.5f));
            gameRate.ShowRateButton ();
        }else
        {
            curentMessageController.ShowMessage("Awesome!");
            StartCoroutine (HideBigWin (5.5f));
        }

        // curentState is left unchanged here; HideBigWin sets it to None when the timer ends.
        confetyPartSystmChangeScene.Play();

        PlayHapySoundSound ();
    }

    public void ShowLevelUp(){

        // Ignored while the new-slot message is up.
        if (curentState != BingWinState.PromoteToNextScene) {
            
            StopAllCoroutines ();

            curentState = BingWinState.LevelUp;

            if(curentMessageController == null)
            {
                curentMessageController = mMessageControllers[UnityEngine.Random.Range(0, mMessageControllers.Length-1)];
            }
            curentMessageController.ShowMessage("LEVEL UP!!!");

            expBootleScale.ShowStarfishesEruption ();

            PlayHapySoundSound();

            // The text changes to the max bet after 3 s, and the message hides after 3 s more, 6 s
            // in all.
            StartCoroutine(ShowMaxBetIncreased());
        }
    }

    IEnumerator ShowMaxBetIncreased(){
        yield return new WaitForSeconds (3f);

        if (curentMessageController != null) {
            curentMessageController.SetMessage ("MAX BET\nINCREASED TO " + GameDataManager.persData.MaxBet + "!");
        }

        yield return new WaitForSeconds (3f);
        HideLeveUpMessage ();
    }

    /// <summary>
    /// Also runs when the main menu opens from a scene. It clears the state unconditionally,
    /// including PromoteToNextScene, and stops the eruption and both confetti systems.
    /// </summary>
    void HideLeveUpMessage(){
        
        if(curentMessageController != null)
        {
            curentMessageController.HideMessage();
        }

        curentMessageController = null;

        curentState = BingWinState.None;

        expBootleScale.StopStarfishesErution ();
        confetyPartSystmChangeScene.Stop ();
        confetyPartSystmFreeSpins.Stop ();
    }

    void PromoteToNextScene(){
        
        // Every message timer is cancelled, so none can later rewrite or hide the new-slot message.
        if(curentState != BingWinState.PromoteToNextScene)
        {
            StopAllCoroutines ();
        }

        // Set after the check above, so the check reads the old state and a repeated promotion
        // keeps any timers that are running.
        curentState = BingWinState.PromoteToNextScene;

        if(curentMessageController == null)
        {
            // Defaults to the first controller. No hide timer is started, so the message stays
            // until another handler hides it.
            curentMessageController = mMessageControllers[0];
        }
        curentMessageController.ShowMessage("YOU HAVE UNLOCKED\nA NEW SLOT!!!");

        expBootleScale.ShowStarfishesEruption ();

        confetyPartSystmChangeScene.Play();

        PlayHapySoundSound();
    }

    void ShowRateButton(){
        // Runs when the double game ends in a win, independent of any message shown.
        gameRate.ShowRateButton ();
    }


    void UpdateExperience(){
    }

}
