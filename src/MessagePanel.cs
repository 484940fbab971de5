/*
 * Shows one bet-related warning at a time on a shared animated panel. Each warning handler hides
 * all four texts, enables its own, and restarts showPanel. showPanel sets the animator's "state"
 * to 1, waits 4.5 s, then sets it to 2. HideInfoPanel, which also runs when a spin starts, moves
 * state 1 to 2 early.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class MessagePanel : MonoBehaviour
{
    public TextMeshPro panelBetNotEnoughtCredit;

    public TextMeshPro panelBetMimimumBet;

    public TextMeshPro panelBetMaximumBet;

    public TextMeshPro panelCanotChangeBeInFreeSpinMode;

    private Animator animator;

    void Awake()
    {
        // The Animator sits on a child object, not on this one.
        this.animator = gameObject.GetComponentInChildren<Animator>();
    }

    void OnEnable()
    {
        EventManager.StartListening(EventsInGame.BetNotEnoughtCredit, BetNotEnoughtCreditMessage);
        EventManager.StartListening(EventsInGame.BetMimimumBet, BetMimimumBetMessage);
        EventManager.StartListening(EventsInGame.BetMaximumBet, BetMaximumBetMessage);
        EventManager.StartListening(EventsInGame.HideInfoPanel, HideInfoPanel);
        EventManager.StartListening(EventsInGame.CanotChangeBeInFreeSpinMode, CanotChangeBeInFreeSpinMode);

        EventManager.StartListening(EventsInGame.SpinHasStarted, HideInfoPanel);
    }

    void OnDisable()
    {
        EventManager.StopListening(EventsInGame.BetNotEnoughtCredit, BetNotEnoughtCreditMessage);
        EventManager.StopListening(EventsInGame.BetMimimumBet, BetMimimumBetMessage);
        EventManager.StopListening(EventsInGame.BetMaximumBet, BetMaximumBetMessage);
        EventManager.StopListening(EventsInGame.HideInfoPanel, HideInfoPanel);
        EventManager.StopListening(EventsInGame.CanotChangeBeInFreeSpinMode, CanotChangeBeInFreeSpinMode);

        EventManager.StopListening(EventsInGame.SpinHasStarted, HideInfoPanel);
    }
   

	private void BetNotEnoughtCreditMessage()
	{
        DisableAllTexts();

        // Only one text is active at a time, because DisableAllTexts ran first.
        panelBetNotEnoughtCredit.gameObject.SetActive(true);

        // Stopping the earlier coroutine restarts the 4.5 s timer, so a previous message's timer
        // cannot hide the new message early.
        StopAllCoroutines();
        StartCoroutine(showPanel());
    }

	private void BetMimimumBetMessage()
	{
        DisableAllTexts();

        panelBetMimimumBet.gameObject.SetActive(true);

        // The text is rebuilt on each event, so it reflects the current minimum bet.
        panelBetMimimumBet.text = "Minimum Bet Per Line is " + BetLinesManager.Instance.GetMinBet() + "!";

        StopAllCoroutines();
        StartCoroutine(showPanel());
    }
    
    private void BetMaximumBetMessage()
    {
        DisableAllTexts();

        panelBetMaximumBet.gameObject.SetActive(true);

        panelBetMaximumBet.text = "Maximum Bet Per Line is " + GameDataManager.persData.MaxBet + "!";

        StopAllCoroutines();
        StartCoroutine(showPanel());
    }

    private void CanotChangeBeInFreeSpinMode()
    {
        DisableAllTexts();

        panelCanotChangeBeInFreeSpinMode.gameObject.SetActive(true);

        StopAllCoroutines();
        StartCoroutine(showPanel());
    }

    private void HideInfoPanel()
    {
        // Acts only when the panel is in state 1, so a panel that is already in state 2 or was
        // never shown is left alone.
        if (this.animator.GetInteger("state") == 1)
        {
            this.animator.SetInteger("state", 2);
        }
    }

    /// <summary>
    /// A timer that has not finished when HideInfoPanel runs still sets state 2 at the end, which
    /// matches the state the panel is already in.
    /// </summary>
    IEnumerator showPanel()
	{
		animator.SetInteger("state", 1);

        yield return new WaitForSeconds(4.5f);

		animator.SetInteger("state", 2);
	}

	private void DisableAllTexts()
	{
		panelBetNotEnoughtCredit.gameObject.SetActive(false);
		panelBetMimimumBet.gameObject.SetActive(false);
		panelBetMaximumBet.gameObject.SetActive(false);
        panelCanotChangeBeInFreeSpinMode.gameObject.SetActive(false);
	}
}
