/*
 * Drives the single info label under the reels, switching between the free-spin count, total bet,
 * line wins, a bonus notice and the number of lines played. Event handlers and public calls set
 * the text, mMessageState and the time of the change. A looping coroutine then alternates the
 * label with the line count. Starting the double game clears the label and stops that loop, and
 * the next spin start restarts it.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class InfoMesagesController : Singleton<InfoMesagesController>
{
    public TextMeshPro mInfoLabel;

    MessageState mMessageState;

    /// <summary>
    /// Real time of the last text change; the loop waits until it is more than 2 s old.
    /// </summary>
    float changedMesageTimeStamp;

    /// <summary>
    /// The state that the line-count message replaced, used to restore it.
    /// </summary>
    MessageState previousMesageState;

    enum MessageState
    {
        NONE,
        TotalBet,
        WinOnLines,
        FreeSpins,
        NrOfLines,
        BonusGameStarting,
        ShowDoubleValue
    }


    private void OnEnable()
    {
        EventManager.StartListening (EventsInGame.WinFromSpinEvent, ShowFreeSpins);
        EventManager.StartListening (EventsInGame.SpinHasStarted, HideFreeSpins);
        EventManager.StartListening (EventsInGame.StartBonusGameAnimations, StartBonusGameAnimations);
        EventManager.StartListening (EventsInGame.StartDoubleGame, DoubleValue);
    }

    private void OnDisable()
    {
        EventManager.StopListening (EventsInGame.WinFromSpinEvent, ShowFreeSpins);
        EventManager.StopListening (EventsInGame.SpinHasStarted, HideFreeSpins);
        EventManager.StopListening (EventsInGame.StartBonusGameAnimations, StartBonusGameAnimations);
        EventManager.StopListening (EventsInGame.StartDoubleGame, DoubleValue);
    }

    void Start()
    {
        StartCoroutine(showNrOfLinesPlayed());
    }

    void ShowFreeSpins(){
        if(GameDataManager.persData.FreeSpins > 0){

            mInfoLabel.text = GameDataManager.persData.FreeSpins+" X Free Spins";
            mMessageState = MessageState.FreeSpins;
            changedMesageTimeStamp = Time.realtimeSinceStartup;

        }else if(mMessageState != MessageState.WinOnLines){
            // Total bet is bet times lines: a bet of 5 on 20 lines shows Total Bet 100 Coins.
            ShowTotalBet(GameDataManager.persData.CurentBet * GameDataManager.persData.NrOfLines);
        }
    }

    void HideFreeSpins(){
        // Restarts the rotation loop that DoubleValue stopped. Checking the state keeps a second
        // loop from starting.
        if (mMessageState == MessageState.ShowDoubleValue) {
            StartCoroutine(showNrOfLinesPlayed());
        }
        if(GameDataManager.persData.FreeSpins > 0 ){
            changedMesageTimeStamp = Time.realtimeSinceStartup;
            mInfoLabel.text = GameDataManager.persData.FreeSpins+" X Free Spins";
            mMessageState = MessageState.FreeSpins;
        }else {
            ShowTotalBet(GameDataManager.persData.CurentBet  * GameDataManager.persData.NrOfLines);
        }
    }



    void StartBonusGameAnimations(){
        mInfoLabel.text = "Bonus Game Won ! ! ! ";
        mMessageState = MessageState.BonusGameStarting;
        changedMesageTimeStamp = Time.realtimeSinceStartup;
    }

    public void ShowWinOnLines(int winLineNumber, int amount){
        // Zero or negative amounts leave the label unchanged.
        if(amount > 0 ){

            changedMesageTimeStamp = Time.realtimeSinceStartup;
            
            mMessageState = MessageState.WinOnLines;
            mInfoLabel.text = "Line "+winLineNumber+" Pays "+amount+" Coins";

        }
    }

    public void ShowTotalBet(int value){
        changedMesageTimeStamp =  Time.realtimeSinceStartup;
        mMessageState = MessageState.TotalBet;
        mInfoLabel.text = "Total Bet "+value+" Coins";
    }

    IEnumerator showNrOfLinesPlayed(){
        while (true) {
            // This loop never rotates away line wins or the bonus notice; they stay until a
            // handler replaces them.
            if ((mMessageState != MessageState.WinOnLines) && (mMessageState != MessageState.BonusGameStarting)) {
                if ((Time.realtimeSinceStartup - changedMesageTimeStamp) > 2f) {
                    // Switching to the line count does not update the timestamp. On the next tick
                    // the previous free-spin or total-bet text comes back through HideFreeSpins,
                    // so the two alternate every 4.5 s. Any other previous state leaves the line
                    // count up.
                    if (mMessageState != MessageState.NrOfLines) {

                        previousMesageState = mMessageState;
                        mMessageState = MessageState.NrOfLines;
                        mInfoLabel.text = "Playing on " + GameDataManager.persData.NrOfLines + " Lines";
                    } else {
                        switch (previousMesageState) {
                        case MessageState.FreeSpins:
                            HideFreeSpins ();
                            break;
                        case MessageState.TotalBet:
                            HideFreeSpins ();
                            break;
                        }
                    }
                }
            }
            yield return new WaitForSeconds(4.5f);
        }
    }

    void DoubleValue(){
        mInfoLabel.text = string.Empty;
        mMessageState = MessageState.ShowDoubleValue;
        changedMesageTimeStamp = Time.realtimeSinceStartup;
        // Stops the rotation loop so the label stays empty during the double game.
        StopAllCoroutines();
    }

    void DoubleGameEnded(){
        StartCoroutine(showNrOfLinesPlayed());
    }
}
