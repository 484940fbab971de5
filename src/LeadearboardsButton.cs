/*
 * A leaderboard button that shows or hides itself in response to game events and opens the
 * leaderboard once an Azure login has completed. Start subscribes handlers to many EventManager
 * events, and OnDestroy removes the same pairs. Hide requests deactivate the GameObject at once.
 * Most show requests go through InvokeShowButton, which delays the show by half a second, and
 * HideButton cancels any pending show. The button's alpha marks login state: 0.4 before login and
 * 1 after. Main-menu events also move the button between two anchor positions.
 */
using Prefabs;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class LeadearboardsButton : MonoBehaviour
{
    /// <summary>
    /// Set to true only in AzureLoginCompletted; nothing here resets it. It decides both the
    /// button's alpha and what a click does.
    /// </summary>
    private bool receivedAzureAuthorizationEvent;
    private Image image;
    /// <summary>
    /// Only the world positions of these anchors are used; they are copied onto this transform when
    /// the main menu opens or closes.
    /// </summary>
    [SerializeField] RectTransform inMenuPosition;
    [SerializeField] RectTransform inGamePosition;

    [SerializeField] ModalLoginWithFacebook mModalLoginWithFacebook;

    /// <summary>
    /// Captured in ShowModalAlert so that HideModalAlert restores the button only if the alert hid
    /// it.
    /// </summary>
    private bool activeBeforeModalAlert;

    void Start()
    {
        image = GetComponent<Image>();

        // Each subscription here has a matching StopListening in OnDestroy with the same handler,
        // so adding or removing an event must be done in both places.
        EventManager.StartListening(EventsInGame.AzureLoginCompletted, AzureLoginCompletted);
        EventManager.StartListening(EventsInGame.CloseLeadearboard, InvokeShowButton);
        EventManager.StartListening(EventsInGame.MainMenuOpened, MainMenuOpened);
        EventManager.StartListening(EventsInGame.InAppPurchasePanelOpened, HideButton);
        EventManager.StartListening(EventsInGame.InAppPurchasePanelClosed, InvokeShowButton);
        EventManager.StartListening(EventsInGame.DissableMenuButtons, HideButton);
        EventManager.StartListening(EventsInGame.ShowModalAlert, ShowModalAlert);
        EventManager.StartListening(EventsInGame.HideModalAlert, HideModalAlert);
        EventManager.StartListening(EventsInGame.PaytableOpened, HideButton);
        EventManager.StartListening(EventsInGame.PaytableClosed, InvokeShowButton);
        EventManager.StartListening(EventsInGame.SpinHasStarted, HideButton);
        EventManager.StartListening(EventsInGame.SpinHasEnded, SpinHasEnded);
        EventManager.StartListening(EventsInGame.StartDoubleGame, HideButton);
        EventManager.StartListening(EventsInGame.MainMenuClosed, MainMenuClosed);
        EventManager.StartListening(EventsInGame.PromoteToNextScene, HideButton);
        EventManager.StartListening(EventsInGame.MainMenuOpenedFromScene, HideButton);
        EventManager.StartListening(EventsInGame.SceneGameLoadedAfterBonusGame, InvokeShowButton);
        EventManager.StartListening(EventsInGame.BonusGameFastLoadingFinished, HideButton);
        EventManager.StartListening(EventsInGame.WinFromFeatureGameEvent, InvokeShowButton);
        EventManager.StartListening(EventsInGame.AzureLoginFailed, AzureLoginFailed);

        // The button starts dimmed until a login completion event arrives.
        image.color = new Color(image.color.r, image.color.g, image.color.b, 0.4f);
    }

    void OnDestroy()
    {
        EventManager.StopListening(EventsInGame.AzureLoginCompletted, AzureLoginCompletted);
        EventManager.StopListening(EventsInGame.CloseLeadearboard, InvokeShowButton);
        EventManager.StopListening(EventsInGame.MainMenuOpened, MainMenuOpened);
        EventManager.StopListening(EventsInGame.InAppPurchasePanelOpened, HideButton);
        EventManager.StopListening(EventsInGame.InAppPurchasePanelClosed, InvokeShowButton);
        EventManager.StopListening(EventsInGame.DissableMenuButtons, HideButton);
        EventManager.StopListening(EventsInGame.ShowModalAlert, ShowModalAlert);
        EventManager.StopListening(EventsInGame.HideModalAlert, HideModalAlert);
        EventManager.StopListening(EventsInGame.PaytableOpened, HideButton);
        EventManager.StopListening(EventsInGame.PaytableClosed, InvokeShowButton);
        EventManager.StopListening(EventsInGame.SpinHasStarted, HideButton);
        EventManager.StopListening(EventsInGame.SpinHasEnded, SpinHasEnded);
        EventManager.StopListening(EventsInGame.StartDoubleGame, HideButton);
        EventManager.StopListening(EventsInGame.MainMenuClosed, MainMenuClosed);
        EventManager.StopListening(EventsInGame.PromoteToNextScene, HideButton);
        EventManager.StopListening(EventsInGame.MainMenuOpenedFromScene, HideButton);
        EventManager.StopListening(EventsInGame.SceneGameLoadedAfterBonusGame, InvokeShowButton);
        EventManager.StopListening(EventsInGame.BonusGameFastLoadingFinished, HideButton);
        EventManager.StopListening(EventsInGame.WinFromFeatureGameEvent, InvokeShowButton);
        EventManager.StopListening(EventsInGame.AzureLoginFailed, AzureLoginFailed);
    }

    public void OnEventReleased()
    {
        // Offline, the click shows a warning alert. Online and logged in, it raises
        // OpenLeadearboard and hides the button. Online without login, it shows the Facebook login
        // prompt.
        if (FBScript.IsInternetConnected)
        {
            if(receivedAzureAuthorizationEvent)
            {
                EventManager.TriggerEvent(EventsInGame.OpenLeadearboard);
                HideButton();
            }
            else if(FBScript.IsInternetConnected){
                mModalLoginWithFacebook.ShowLoginMessage();
            }
        }
        else 
        {
            Singleton<ModalAlert>.Instance.ShowModalMessage("No internet connection!", "Warning", 0, 0, 0);
        }
    }

    private void AzureLoginCompletted()
    {
        receivedAzureAuthorizationEvent = true;
        ShowButton();
    }

    private void ShowButton()
    {
        gameObject.SetActive(true);
        // Shows the button at full alpha after login, or at 0.4 alpha before it, such as after a
        // failed login.
        if (receivedAzureAuthorizationEvent) image.color = new Color(image.color.r, image.color.g, image.color.b, 1f);
        else image.color = new Color(image.color.r, image.color.g, image.color.b, 0.4f);
    }

    private void InvokeShowButton()
    {
        // Requests made while the current scene is BonusGame are ignored; otherwise the button
        // appears 0.5 seconds later.
        if (SceneManagerScript.mCurrentScene != "BonusGame")
        {
            Invoke(nameof(ShowButton), 0.5f);
        }
    }

    private void HideButton()
    {
        // Cancelling first stops a show that is still pending from bringing the button back right
        // after it was hidden.
        CancelInvoke(nameof(ShowButton));
        gameObject.SetActive(false); 
    }

    private void SpinHasEnded()
    {
        // The button appears immediately only with 0 or 1 mini-game symbols; with 2 or more it
        // stays hidden.
        if (Singleton<GReelsController>.Instance.MiniGameSymbolsCount < 2)
        {
            ShowButton();
        }
    }

    private void MainMenuOpened()
    {
        InvokeShowButton();
        // The move happens at once, while the show itself waits for the half-second delay.
        transform.position = inMenuPosition.transform.position;
    }

    private void MainMenuClosed()
    {
        InvokeShowButton();
        transform.position = inGamePosition.transform.position;
    }

    private void ShowModalAlert()
    {
        // Remembers whether the button was visible or about to show so HideModalAlert brings it
        // back only if the alert actually hid it.
        activeBeforeModalAlert = gameObject.activeInHierarchy || IsInvoking(nameof(ShowButton));
        HideButton();
    }

    private void HideModalAlert()
    {
        // This goes through the delayed show and is ignored in the BonusGame scene.
        if(activeBeforeModalAlert) InvokeShowButton();
    }

    private void AzureLoginFailed()
    {
        // The button is shown even when login fails; it stays dimmed unless an earlier login had
        // already succeeded.
        ShowButton();
    }
}
