/*
 * Holds a global mute flag that starts as muted. It is forced on when the app loses focus and
 * returns to the saved IsMute setting when focus comes back, raising FocusOffApp or FocusOnApp.
 * setMute also saves the value; setMuteFromGameDataManager only sets the flag.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    public SoundManager()
    { }

    public static bool MUTE
    {
        get
        {
            return isMute;
        }
    }


    public static void setMute(bool mute)
    {
        isMute = mute;
        GameDataManager.persData.IsMute = mute;
    }

    public static void setMuteFromGameDataManager(bool mute)
    {
        isMute = mute;
    }

  
    private void OnApplicationFocus(bool hasFocus)
    {
        if (!hasFocus)
        {
            isMute = true;
            EventManager.TriggerEvent(EventsInGame.FocusOffApp);
        }
        else
        {
            isMute = GameDataManager.persData.IsMute;
            EventManager.TriggerEvent(EventsInGame.FocusOnApp);
        }

    }

    private static bool isMute = true;
}
