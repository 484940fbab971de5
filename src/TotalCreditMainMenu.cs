/*
 * Shows the total credit on the main menu and counts it up after rewards. A coroutine, started on
 * enable and stopped on disable, polls the stored credit. A drop snaps the text, equal values idle
 * in half-second waits, and a rise counts the display up frame by frame with the particle effect
 * on. Reopening the menu from a scene snaps the display to the stored value.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class TotalCreditMainMenu : Singleton<TotalCreditMainMenu>
{
    public TextMeshPro mDisplayedCreditTMP;
    private float displayedCredit;
    private float countCoinsSpeed;
    [SerializeField]
    private GameObject totalCreditMainMenuPS;
    /// <summary>
    /// Seconds that any increase takes to count up.
    /// </summary>
    private float countCoinsTime = 2;

    private void Start()
    {
        EventManager.StartListening(EventsInGame.MainMenuOpenedFromScene, MainMenuOpenedFromScene);
        displayedCredit = GameDataManager.GetTotalCredit();
        mDisplayedCreditTMP.text = displayedCredit + "";
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        EventManager.StopListening(EventsInGame.MainMenuOpenedFromScene, MainMenuOpenedFromScene);
    }

    private void OnEnable()
    {
        // Started by name; StopAllCoroutines in OnDisable ends it.
        StartCoroutine("UpdateCoinCreditAfterReward");
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private void MainMenuOpenedFromScene()
    {
        displayedCredit = GameDataManager.GetTotalCredit();
        mDisplayedCreditTMP.text = "" + GameDataManager.GetTotalCredit();
    }

    IEnumerator UpdateCoinCreditAfterReward()
    {
        while (true)
        {
            if (GameDataManager.GetTotalCredit() < displayedCredit)
            {
                displayedCredit = GameDataManager.GetTotalCredit();
                mDisplayedCreditTMP.text = "" + GameDataManager.GetTotalCredit();
                // Zeroing the speed makes the next increase compute a fresh rate.
                countCoinsSpeed = 0;
                yield return new WaitForSeconds(1f);
            }
            else if (GameDataManager.GetTotalCredit() == displayedCredit)
            {
                yield return new WaitForSeconds(.5f);
                countCoinsSpeed = 0;
            }
            else if (GameDataManager.GetTotalCredit() > displayedCredit)
            {
                if (countCoinsSpeed == 0)
                {
                    // The rate is fixed at the start of an increase, so any amount takes about
                    // countCoinsTime. For example, going from 100 to 500 gives 200 per second, two
                    // seconds in all. A further rise during the count keeps the old rate.
                    countCoinsSpeed = (GameDataManager.GetTotalCredit() - displayedCredit) / countCoinsTime;
                }

                totalCreditMainMenuPS.SetActive(true);
                displayedCredit += Time.deltaTime * countCoinsSpeed;
                if (displayedCredit > GameDataManager.GetTotalCredit())
                {
                    displayedCredit = GameDataManager.GetTotalCredit();
                }
                mDisplayedCreditTMP.text = "" + displayedCredit.ToString("F0");
                // Waits one frame, so the next step uses that frame's Time.deltaTime.
                yield return null;
            }
        }
    }

    public void RewardPanelClosed()
    {
        // The effect stays on after counting ends, until this is called.
        totalCreditMainMenuPS.SetActive(false);
    }

}
