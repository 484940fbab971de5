/*
 * Runs the rate button. While scene 1 has been opened and the game is not marked as rated, it
 * shows a child particle effect and flips the pressed look every 0.4 seconds. A release inside the
 * button raises RateButtonPressed, marks the game as rated and opens RATE_URL. It then stops the
 * effect and logs an analytics event that names which screen the button was on.
 */
using UnityEngine.Analytics;
using System.Collections;
using UnityEngine;

public class RateButtonMainMenu : GButton
{
    public const string RATE_URL = "https://play.google.com/store/apps/details?id=com.BriroBex.FruityParadise";

    GameObject mButtonParticleSystemObj;

    private bool mStartHasBeenCalled = false;

    [SerializeField] bool isMainManuButton = false;

    void Awake()
    {
        // This requires a ParticleSystem somewhere under the button. The effect starts hidden
        // until ShowAnimIcon is called.
        mButtonParticleSystemObj = GetComponentInChildren<ParticleSystem>().gameObject;

        mButtonParticleSystemObj.SetActive(false);
    }


    public override void Start()
    {
        base.Start();

        // On the first activation, OnEnable runs before Start and skips the effect because the
        // flag is still false. Start shows the effect once, and later re-enables show it from
        // OnEnable.
        if (mStartHasBeenCalled == false)
        {
            mStartHasBeenCalled = true;

            if ((GameDataManager.persData.OppenedScene1 == true) && (Singleton<GameDataManager>.Instance.IsGameRatedOnStore() == false))
            {
                ShowAnimIcon();
            }
        }
    }

    void OnEnable()
    {
        if ((mStartHasBeenCalled == true) && (GameDataManager.persData.OppenedScene1 == true) && (Singleton<GameDataManager>.Instance.IsGameRatedOnStore() == false))
        {
            ShowAnimIcon();
        }
    }


    public override void OnEventReleased(bool pointerInsideButtonArea)
    {
        base.OnEventReleased(pointerInsideButtonArea);
        if (pointerInsideButtonArea)
        {
            RateBtn();
        }
    }

    public void RateBtn()
    {
        //Trigger clicked event 
        EventManager.TriggerEvent(EventsInGame.RateButtonPressed);
        Singleton<GameDataManager>.Instance.SetGameRatedOnStore();
        Application.OpenURL(RATE_URL);
        HideAnimIcon();

        if (isMainManuButton)
            Analytics.CustomEvent("RateButtonPressed MainMenu");
        else
            Analytics.CustomEvent("RateButtonPressed Game");
    }

    public void ShowAnimIcon()
    {
        mButtonParticleSystemObj.SetActive(true);
        // The coroutine is started by name so that HideAnimIcon can stop it by the same name.
        StartCoroutine("FlickerButton");
    }

    private IEnumerator FlickerButton()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.4f);
            // Reads and inverts the pressed state each pass, so the pressed and normal looks
            // alternate every 0.4 seconds until the coroutine is stopped.
            gameObject.GetComponent<GButton>().SetPressed(!(gameObject.GetComponent<GButton>().IsPressed()));
        }
    }

    public void HideAnimIcon()
    {
        mButtonParticleSystemObj.SetActive(false);
        StopCoroutine("FlickerButton");
    }
}
