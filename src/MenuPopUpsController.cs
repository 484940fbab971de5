/*
 * Turns in-app purchase, restore and connection events into modal messages. Handlers are
 * registered in Awake and removed in OnDestroy, so they stay registered while the object is
 * inactive. Each handler passes fixed text to the ModalAlert singleton, with the message first and
 * the title second. Both scene-restore events share one handler.
 */
using UnityEngine; 
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary> 
/// Shows modal messages for in-app purchases, restored purchases and missing internet connection. 
/// </summary> 
public class MenuPopUpsController : MonoBehaviour
{

    /// <summary>
    /// Registering here rather than in OnEnable means disabling the object does not stop the
    /// popups; only destruction does.
    /// </summary>
    void Awake()
    {
        EventManager.StartListening(EventsInGame.InAppBombsPurchased, InAppBombsPurchased);
        EventManager.StartListening(EventsInGame.InAppHeartsPurchased, InAppHeartsPurchased);

        EventManager.StartListening(EventsInGame.InAppScene2Purchased, InAppScene2Purchased);
        EventManager.StartListening(EventsInGame.InAppScene3Purchased, InAppScene3Purchased);

        EventManager.StartListening(EventsInGame.NoInternetConnection, NoInternetConnection);

        // Both restore events call the same method, so each event that is raised shows the same
        // restored message once.
        EventManager.StartListening(EventsInGame.InAppScene2Restored, InAppSceneRestored);
        EventManager.StartListening(EventsInGame.InAppScene3Restored, InAppSceneRestored);
    }


    /// <summary>
    /// Must pass the same event and method pairs as Awake so that each registration is removed when
    /// the object is destroyed.
    /// </summary>
    void OnDestroy()
    {
        EventManager.StopListening(EventsInGame.InAppBombsPurchased, InAppBombsPurchased);
        EventManager.StopListening(EventsInGame.InAppHeartsPurchased, InAppHeartsPurchased);

        EventManager.StopListening(EventsInGame.InAppScene2Purchased, InAppScene2Purchased);
        EventManager.StopListening(EventsInGame.InAppScene3Purchased, InAppScene3Purchased);

        EventManager.StopListening(EventsInGame.NoInternetConnection, NoInternetConnection);

        EventManager.StopListening(EventsInGame.InAppScene2Restored, InAppSceneRestored);
        EventManager.StopListening(EventsInGame.InAppScene3Restored, InAppSceneRestored);
    }

    void InAppBombsPurchased()
    {
        // The "\n" breaks the message over two lines; the second argument is the popup title.
        ModalAlert.Instance.ShowModalMessage("Thank you for purchasing\n5 BOMBS!", "Purchase Successful");       
    }

    void InAppHeartsPurchased()
    {
        ModalAlert.Instance.ShowModalMessage("Thank you for purchasing\n5 HEARTS!", "Purchase Successful");
    }

    void InAppScene2Purchased()
    {
        ModalAlert.Instance.ShowModalMessage("Thank you for purchasing\nVacation House Slot!", "Purchase Successful");
    }

    void InAppScene3Purchased()
    {
       ModalAlert.Instance.ShowModalMessage("Thank you for purchasing\nUnder Water Slot!", "Purchase Successful");
    }

    void NoInternetConnection()
    {
        // Same argument order as the purchase popups, with "Error" as the title.
        ModalAlert.Instance.ShowModalMessage("No internet connection!\nPlease connect to the internet and try again.","Error");
    }

    void InAppSceneRestored()
    {
        ModalAlert.Instance.ShowModalMessage("Your previous purchases have been restored.", "Purchases Restored");
    }
}
