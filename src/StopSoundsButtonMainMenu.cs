/*
 * Toggles the global mute through SoundManager on a release inside the button. It switches the
 * icon sprite on both the normal and pressed child objects, then raises SoundSettingsChanged. At
 * Start, SetState picks the sprites from the current MUTE value, so the icon matches a mute set
 * elsewhere.
 */
using UnityEngine;

public class StopSoundsButtonMainMenu : GButton
{
    public Sprite SoundOn;
    public Sprite SoundOff;

    public GameObject NormalStateBtn;
    public GameObject PressedStateBtn;

    public override void Start()
    {
        base.Start();
        SetState();

    }

    public override void OnEventReleased(bool pointerInsideButtonArea)
    {
        base.OnEventReleased(pointerInsideButtonArea);
        if (pointerInsideButtonArea)
        {
            SoundsChanged();
        }
    }

    public void SoundsChanged()
    {
        // The icon shows the state after the toggle: muting shows SoundOff and unmuting shows
        // SoundOn.
        if (!SoundManager.MUTE)
        {
            SoundManager.setMute(true);

            // Both state objects get the same sprite, so the icon does not change while the button
            // is held down.
            NormalStateBtn.GetComponent<SpriteRenderer>().sprite = SoundOff;
            PressedStateBtn.GetComponent<SpriteRenderer>().sprite = SoundOff;
        }
        else
        {
            SoundManager.setMute(false);

            NormalStateBtn.GetComponent<SpriteRenderer>().sprite = SoundOn;
            PressedStateBtn.GetComponent<SpriteRenderer>().sprite = SoundOn;
        }
        EventManager.TriggerEvent(EventsInGame.SoundSettingsChanged);

    }

    public void SetState()
    {
        if (!SoundManager.MUTE)
        {
            NormalStateBtn.GetComponent<SpriteRenderer>().sprite = SoundOn;
            PressedStateBtn.GetComponent<SpriteRenderer>().sprite = SoundOn;

        }

        else
        {
            NormalStateBtn.GetComponent<SpriteRenderer>().sprite = SoundOff;
            PressedStateBtn.GetComponent<SpriteRenderer>().sprite = SoundOff;

        }
    }
}
