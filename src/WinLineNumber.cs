/*
 * Shows a winning line's number, and hides itself on start, whenever a reel spin starts, and when
 * disabled.
 */
using UnityEngine;
using TMPro;

public class WinLineNumber : Singleton<WinLineNumber> {

    public TextMeshPro mLineNumer;

    public void ShowWinLineNumer(int number)
    {
        gameObject.SetActive(true);
        mLineNumer.text = "" + number;
    }

    void SetActiveFalse()
    {
        this.gameObject.SetActive(false);
    }

    void Start()
    {
        SetActiveFalse();
    }

    void OnEnable()
    {
        // Subscribes only while enabled, since a hidden object has nothing to hide.
        EventManager.StartListening(EventsInGame.SpinHasStarted, SetActiveFalse);
    }

    void OnDisable()
    {
        EventManager.StopListening(EventsInGame.SpinHasStarted, SetActiveFalse);
        SetActiveFalse();
    }


}
