/*
 * Trigger raises the PhoneBackButtonPressed event directly, without any button handling.
 */
using UnityEngine;

public class TesButton : MonoBehaviour
{ 

    public void Trigger()
    {
        EventManager.TriggerEvent(EventsInGame.PhoneBackButtonPressed);
    }
}
