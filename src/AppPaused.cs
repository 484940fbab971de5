/*
 * Shows a "Game paused" label while the app lacks focus or is paused.
 */
using UnityEngine;

public class AppPaused : MonoBehaviour
{
    bool isPaused;
    void OnGUI()
    {
        if (isPaused)
        {
            GUI.Label(new Rect(100, 100, 50, 30), "Game paused");
        }
    }

    void OnApplicationFocus(bool hasFocus)
    {
        // Losing focus counts as paused, and regaining it clears the flag.
        isPaused = !hasFocus;
    }

    void OnApplicationPause(bool pauseStatus)
    {
        isPaused = pauseStatus;
    }

}
