/*
 * Test button that spins the wheel controller directly. It then raises SpinWheelFromTestButon so
 * SpinButton runs its release path, and disables itself. It also disables itself when a wheel spin
 * starts or a double game is collected.
 */
using UnityEngine;

public class WheelTestButton : GButton
{
    public WheelOfFortuneController wheelConroller;


    void OnEnable()
    {
        EventManager.StartListening(EventsInGame.StartSpinWheelOfFortune, DisableButton);
        EventManager.StartListening(EventsInGame.DoubleGameCollected, DisableButton);
    }

    void OnDisable()
    {
        EventManager.StopListening(EventsInGame.StartSpinWheelOfFortune, DisableButton);
        EventManager.StopListening(EventsInGame.DoubleGameCollected, DisableButton);
    }


    public override void OnEventReleased(bool pointerInsideButtonArea)
    {
        base.OnEventReleased(pointerInsideButtonArea);

        if (pointerInsideButtonArea)
        {
            base.OnEventReleased(pointerInsideButtonArea);
            wheelConroller.Spin();
            EventManager.TriggerEvent(EventsInGame.SpinWheelFromTestButon);
            DisableButton();
        }
    }

    void DisableButton()
    {
        // Turning the component off runs OnDisable, which removes both event subscriptions.
        enabled = false; 
    }
}
