/*
 * Drives a win banner that shows spin wins, bonus game wins, the double-or-collect offer and
 * double game wins. Awake registers every handler and then deactivates the object; because
 * registration happens in Awake, events still reach the object while it is hidden, and the show
 * handlers reactivate it. The animator's "State" integer is set to 1 when the banner is shown and
 * to 0 when it is hidden. A coroutine can alternate the coin and free-spin texts, and every
 * handler that changes the text stops it first.
 */
using UnityEngine;
using System.Collections;
using TMPro;



public class PlaneScript : MonoBehaviour
{
    public TextMeshPro  mCoinsVamlueText;

    private Animator mAnimator;

    public AudioSource SoundPlane;
    
    void Awake()
    {
        mAnimator = gameObject.GetComponentInChildren<Animator>();
        // The handlers are registered before SetActive(false) below, so the banner can be woken by
        // these events even though it starts hidden.
        EventManager.StartListening(EventsInGame.WinFromSpinEvent, ShowPlaneWinMessage);

        EventManager.StartListening(EventsInGame.WinFromFeatureGameEvent, ShowPlaneBonusWinMessage);

        EventManager.StartListening(EventsInGame.SpinHasStarted, HidePlane);
        EventManager.StartListening(EventsInGame.MainMenuOpenedFromScene, HidePlane);

        EventManager.StartListening(EventsInGame.WheelIsInPostion, WheelIsInPostion);
        EventManager.StartListening(EventsInGame.DoubleGameEndedYouWon, DoubleGameEndedYouWon);
		EventManager.StartListening(EventsInGame.StartSpinWheelOfFortune, HidePlane);
        EventManager.StartListening(EventsInGame.DoubleGameCollected, HidePlane);

        gameObject.SetActive(false);
    }

	void Start ()
	{
	}

    void OnDestroy()
    {
        EventManager.StopListening(EventsInGame.WinFromSpinEvent, ShowPlaneWinMessage);
        EventManager.StopListening(EventsInGame.WinFromFeatureGameEvent, ShowPlaneBonusWinMessage);
        EventManager.StopListening(EventsInGame.SpinHasStarted, HidePlane);
        EventManager.StopListening(EventsInGame.MainMenuOpenedFromScene, HidePlane);
        EventManager.StopListening(EventsInGame.WheelIsInPostion, WheelIsInPostion);
        EventManager.StopListening(EventsInGame.DoubleGameEndedYouWon, DoubleGameEndedYouWon);
		EventManager.StopListening(EventsInGame.StartSpinWheelOfFortune, HidePlane);
        EventManager.StopListening(EventsInGame.DoubleGameCollected, HidePlane);
    }

    void ShowPlaneWinMessage()
    {
        gameObject.SetActive(true);

        PlaySoundPlane();
        
        // Stops any text rotation from an earlier win before starting a new one.
        StopAllCoroutines();

        StartCoroutine(showPlaneWinMessage());
    }

    /// <summary>
    /// With free spins won, this loops with no end, switching between the coin amount and the
    /// free-spin count every 2 s until StopAllCoroutines runs or the object is deactivated.
    /// Otherwise it sets the coin text once and ends.
    /// </summary>
    IEnumerator showPlaneWinMessage()
    {
        mAnimator.SetInteger("State", 1);

        // The free-spin count is read only once, when the coroutine starts.
        if(GReelsController.Instance.mReelsPayout.mCurentSpinFreeSpinsNumber>0)
        {
            while (true)
            {
                mCoinsVamlueText.text = CoinManager.Instance.getLastWinAmount() + " Coins";

                yield return new WaitForSeconds(2f);

                mCoinsVamlueText.text = GReelsController.Instance.mReelsPayout.mCurentSpinFreeSpinsNumber + " FreeSpins";

                yield return new WaitForSeconds(2f);
            }
        }

        mCoinsVamlueText.text = CoinManager.Instance.getLastWinAmount() + " Coins";


    }

    void PlaySoundPlane()
    {
        if (SoundManager.MUTE == false)
        {
            SoundPlane.Play();
        }
    }

    void ShowPlaneBonusWinMessage()
    {
        gameObject.SetActive(true);
        StopAllCoroutines();

        mAnimator.SetInteger("State", 1);

        // TextMeshPro size tags: a smaller title line above a larger amount line.
        mCoinsVamlueText.text = "<size=1.5>Bonus Game Win</size>"+"\n"+"<size=2.5>"+GReelsController.Instance.BonusGameWinAmount + " Coins</size>";
    }

    void HidePlane()
    {
        // Stops the coins and free spins rotation; the animator state 0 is what hides the banner.
        StopAllCoroutines();

        mAnimator.SetInteger("State", 0);
    }

    /// <summary>
    /// Stops the plane sound before deactivating, since a hidden banner would otherwise keep
    /// playing it.
    /// </summary>
    public void SetInactive()
    {
        SoundPlane.Stop();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Changes only the text. The rotation is stopped first so it cannot overwrite the offer; the
    /// animator state and the active state are left as they are.
    /// </summary>
    void WheelIsInPostion()
    {
        StopAllCoroutines();

        mCoinsVamlueText.text = "<size=2.5>Double " + GamesClasses.ReelsPayout.getLastSpinWinAmount() + "?</size>";
    }

    void DoubleGameEndedYouWon()
    {
        gameObject.SetActive(true);
        StopAllCoroutines();

        mAnimator.SetInteger("State", 1);

        // The empty string prefix makes the amount concatenate as text.
        mCoinsVamlueText.text = "" + WheelOfFortunePayout.Instance.CurentSesionWinAmount + " Coins";
    }
}
