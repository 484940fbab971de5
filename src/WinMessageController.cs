/*
 * Shows the bonus-game win popup. Awake hides the object and subscribes ShowWinMessage to both
 * bonus-ended events, and OnDestroy removes those subscriptions. ShowWinMessage shows the bubbles
 * and the payout text, then after 1.1 s showWinMessage reveals the animated popup, plays the
 * bubble sound unless the fish is on the last multiplier, and moves the message from the mermaid's
 * hand to its on-screen target.
 */
using UnityEngine;

public class WinMessageController : MonoBehaviour {

    public Transform mermaidHand;
    public Transform onScreenTarghetPos;
    public AudioSource SoundWinBubble;
    private TMPro.TextMeshPro winAmount;
    private SendObjectAtPositiopn wimMessageMover;
    private Animator animator;
    private ParticleSystem bublePartSystem;

	void Awake () {
        wimMessageMover = GetComponent<SendObjectAtPositiopn>();
        winAmount = GetComponentInChildren<TMPro.TextMeshPro>();
        animator = GetComponentInChildren<Animator>();
        bublePartSystem = GetComponentInChildren<ParticleSystem>();
        // The object starts hidden; Awake keeps running after this call, so the listeners below
        // are still registered.
        gameObject.SetActive(false);
        animator.gameObject.SetActive(false);
        bublePartSystem.gameObject.SetActive(false);
        EventManager.StartListening(EventsInGame.BonusGameEnded, ShowWinMessage);
        EventManager.StartListening(EventsInGame.BonusGameEndedBigWinWon, ShowWinMessage);
	}

    void OnDestroy()
    {
        EventManager.StopListening(EventsInGame.BonusGameEnded, ShowWinMessage);
        EventManager.StopListening(EventsInGame.BonusGameEndedBigWinWon, ShowWinMessage);
    }

    void PlaySoundWinBubble()
    {
        if (SoundWinBubble != null && !SoundManager.MUTE)
        {
            SoundWinBubble.Play();
        }
    }

    public void ShowWinMessage()
    {
        bublePartSystem.gameObject.SetActive(true);
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }
        winAmount.text = "You Won\n" + Singleton<BonusGamePayout>.Instance.curentSesionWinAmount + " coins!";
        // The delayed method is looked up by name, so renaming showWinMessage would break this
        // call.
        Invoke("showWinMessage", 1.1f);
    }

    void showWinMessage()
    {
        // Animation and sound start only on the first reveal; a repeat event only restarts the
        // movement.
        if (!animator.gameObject.activeInHierarchy)
        {
            animator.gameObject.SetActive(true);
            animator.Play("YouWonPopUp");
            if (!Singleton<BonusGamePayout>.Instance.IsFishOnTheLastMultiplier())
            {
                PlaySoundWinBubble();
            }
        }
        wimMessageMover.StartMovment(mermaidHand.position, onScreenTarghetPos.position, 1, 0);
    }
}
