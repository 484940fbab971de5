/*
 * Shows the stored NrOfFirstAids count on the main menu and animates increases. Every frame,
 * Update compares the stored count with the displayed float. A drop snaps the text, and a rise
 * counts up at countHeartsSpeed per second with the particle effect on. Reopening the menu from a
 * scene resets the display, and closing the purchase panel turns the particle off.
 */
using UnityEngine;
using TMPro;

public class TotalHeartsMainMenu : Singleton<TotalHeartsMainMenu>
{
    public TextMeshPro mDisplayedHeartsTMP;
    private float displayedHearts;
    private GameObject totalHeartsMainMenuPS;
    private float countHeartsSpeed = 20;

    private void Start()
    {
        EventManager.StartListening(EventsInGame.MainMenuOpenedFromScene, MainMenuOpenedFromScene);
        EventManager.StartListening(EventsInGame.InAppPurchasePanelClosed, InAppPurchasePanelClosed);
        // Takes the first ParticleSystem on this object or its children. Start throws if there is
        // none.
        totalHeartsMainMenuPS = gameObject.GetComponentInChildren<ParticleSystem>().gameObject;
        totalHeartsMainMenuPS.SetActive(false);
        displayedHearts = GameDataManager.persData.NrOfFirstAids;
        mDisplayedHeartsTMP.text = displayedHearts + "";
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        EventManager.StopListening(EventsInGame.MainMenuOpenedFromScene, MainMenuOpenedFromScene);
        EventManager.StopListening(EventsInGame.InAppPurchasePanelClosed, InAppPurchasePanelClosed);
    }

    private void MainMenuOpenedFromScene()
    {
        displayedHearts = GameDataManager.persData.NrOfFirstAids;
        mDisplayedHeartsTMP.text = "" + GameDataManager.persData.NrOfFirstAids;
    }

    public void Update()
    {
        UpdateHeartsAfterPurchase();
    }

    public void UpdateHeartsAfterPurchase()
    {
        if (GameDataManager.persData.NrOfFirstAids < displayedHearts)
        {
            displayedHearts = GameDataManager.persData.NrOfFirstAids;
            mDisplayedHeartsTMP.text = "" + GameDataManager.persData.NrOfFirstAids;
        }
        else if (GameDataManager.persData.NrOfFirstAids > displayedHearts)
        {
            // A zero speed could not advance the count, so the display jumps straight to the
            // stored value.
            if (countHeartsSpeed == 0)
            {
                displayedHearts = GameDataManager.persData.NrOfFirstAids;
            }

            totalHeartsMainMenuPS.SetActive(true);
            // At 20 per second, a rise from 2 to 6 takes about 0.2 seconds. The clamp below keeps
            // the display from passing the stored count.
            displayedHearts += Time.deltaTime * countHeartsSpeed;
            if (displayedHearts > GameDataManager.persData.NrOfFirstAids)
            {
                displayedHearts = GameDataManager.persData.NrOfFirstAids;
            }
            mDisplayedHeartsTMP.text = "" + displayedHearts.ToString("F0");
        }
    }

    public void InAppPurchasePanelClosed()
    {
        // Until this runs, the effect stays active even after the count has caught up.
        totalHeartsMainMenuPS.SetActive(false);
    }


}
