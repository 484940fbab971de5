/*
 * Shows the stored NrOfBomsbs count on the main menu and animates increases. Every frame, Update
 * compares the stored count with the displayed float. A drop snaps the text, and a rise counts up
 * at countBombsSpeed per second with the particle effect on. Reopening the menu from a scene
 * resets the display, and closing the purchase panel turns the particle off.
 */
using UnityEngine;
using TMPro;

public class TotalBombsMainMenu : Singleton<TotalBombsMainMenu>
{
    public TextMeshPro mDisplayedBombsTMP;
    private float displayedBombs;
    private GameObject totalBombsMainMenuPS;
    private float countBombsSpeed = 20;

    private void Start()
    {
        EventManager.StartListening(EventsInGame.MainMenuOpenedFromScene, MainMenuOpenedFromScene);
        EventManager.StartListening(EventsInGame.InAppPurchasePanelClosed, InAppPurchasePanelClosed);
        // Takes the first ParticleSystem on this object or its children. Start throws if there is
        // none.
        totalBombsMainMenuPS = gameObject.GetComponentInChildren<ParticleSystem>().gameObject;
        totalBombsMainMenuPS.SetActive(false);
        displayedBombs = GameDataManager.persData.NrOfBomsbs;
        mDisplayedBombsTMP.text = displayedBombs + "";
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        EventManager.StopListening(EventsInGame.MainMenuOpenedFromScene, MainMenuOpenedFromScene);
        EventManager.StopListening(EventsInGame.InAppPurchasePanelClosed, InAppPurchasePanelClosed);
    }

    private void MainMenuOpenedFromScene()
    {
        displayedBombs = GameDataManager.persData.NrOfBomsbs;
        mDisplayedBombsTMP.text = "" + GameDataManager.persData.NrOfBomsbs;
    }

    public void Update()
    {
        UpdateBombsAfterPurchase();
    }

    public void UpdateBombsAfterPurchase()
    {
        if (GameDataManager.persData.NrOfBomsbs < displayedBombs)
        {
            displayedBombs = GameDataManager.persData.NrOfBomsbs;
            mDisplayedBombsTMP.text = "" + GameDataManager.persData.NrOfBomsbs;
        }
        else if (GameDataManager.persData.NrOfBomsbs > displayedBombs)
        {
            // A zero speed would never advance the count, so the display jumps straight to the
            // stored value instead.
            if (countBombsSpeed == 0)
            {
                displayedBombs = GameDataManager.persData.NrOfBomsbs;
            }

            totalBombsMainMenuPS.SetActive(true);
            // At 20 per second, going from 5 to 10 bombs takes about a quarter of a second. The
            // clamp below stops the count overshooting the target.
            displayedBombs += Time.deltaTime * countBombsSpeed;
            if (displayedBombs > GameDataManager.persData.NrOfBomsbs)
            {
                displayedBombs = GameDataManager.persData.NrOfBomsbs;
            }
            mDisplayedBombsTMP.text = "" + displayedBombs.ToString("F0");
        }
    }

    public void InAppPurchasePanelClosed()
    {
        // The effect stays on after counting ends, until this method runs.
        totalBombsMainMenuPS.SetActive(false);
    }


}
