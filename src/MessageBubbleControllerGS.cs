/*
 * Shows short hint messages in a speech bubble in response to game events. The event handlers
 * decide whether to show a message and which one, using random draws, per-message cooldown timers,
 * the credit balance and the player's level. They then start ShowBubbleMesage. While a bubble is
 * showing, activeMessage is not None; any further requests only join a queue, and the running
 * coroutine drains that queue in order, two seconds per message. OnDisable resets activeMessage
 * because disabling the object ends the running coroutine.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using System.Collections.Generic;

public class MessageBubbleControllerGS : MonoBehaviour
{

	/// <summary>
	/// None marks "no bubble showing". ReachLevelToUnlcokNextScene has no entry in bubbleMesages
	/// because its text is built from the current scene and level when it is shown.
	/// </summary>
	public enum MessageID
	{
        ReachLevelToUnlcokNextScene,
        ReleseTheTrapFruits,
        InviteFriends,
        CreditAllmostDepletead,
        RateUs,
        NotEnoughtCredidBuySuff,
        NotEnoughtCreditShreGame,

		None
	}

    /// <summary>
    /// Static, so every instance shares one table. An id missing from it gets null text from
    /// TryGetValue.
    /// </summary>
    public static Dictionary<MessageID, string> bubbleMesages = new Dictionary<MessageID, string>()
    {
        {MessageID.ReleseTheTrapFruits,"The fruits need your help, free them !"},
        {MessageID.InviteFriends,"Invite your Facebook friends to get rewards!"},
        {MessageID.CreditAllmostDepletead,"You're almost out of coins, invite your Facebook friends to get more coins"},
        {MessageID.RateUs,"Please rate us, if you like our game!"},
        {MessageID.NotEnoughtCreditShreGame,"Get coins for each new Facebook friend you invite to the game!"},
        {MessageID.NotEnoughtCredidBuySuff,"Buy more coins to get a new chance of winning the BIG POT!"},
    };


    public Animator messageBubbleAnimator;

    public TextMeshPro messageText;

    public AudioSource SoundBubblePop;

    /// <summary>
    /// Hash of the "MessageBubbleReveal" state, computed once in Awake and reused on each Play
    /// call.
    /// </summary>
    private int showBubble_Hash;

    /// <summary>
    /// First-in, first-out list of ids requested while a bubble was active. Only the coroutine that
    /// owns the active bubble removes items from it.
    /// </summary>
    private List<MessageID> messagesQue = new List<MessageID>();
	private MessageID activeMessage = MessageID.None;

    /// <summary>
    /// Each timer holds the Time.time of the last time its message was shown. A value of 0 means it
    /// has never been shown, so the cooldown check lets it through.
    /// </summary>
    private float timerCreditAllmostDepletead;
    private float timerReleseTheTrapFruits;
    private float timerRateUs;
    private float timerInviteFriends;

    void OnEnable()
	{
        // Closing the main menu and finishing a level promotion both run the same unlock-hint
        // check.
        EventManager.StartListening(EventsInGame.MainMenuClosed,ShwoUnlockSceneMessage);
        EventManager.StartListening(EventsInGame.PromoteLevelEnded, ShwoUnlockSceneMessage);
        EventManager.StartListening(EventsInGame.SpinHasEnded, SpinHasEnded);
        EventManager.StartListening(EventsInGame.BetNotEnoughtCredit,BetNotEnoughtCredit);
	}

	void OnDisable()
	{
		// Disabling stops the bubble's coroutine, so no bubble is showing any more.
		this.activeMessage = MessageID.None;
		EventManager.StopListening(EventsInGame.MainMenuClosed, ShwoUnlockSceneMessage);
        EventManager.StopListening(EventsInGame.PromoteLevelEnded, ShwoUnlockSceneMessage);
		EventManager.StopListening(EventsInGame.SpinHasEnded, SpinHasEnded);
        EventManager.StopListening(EventsInGame.BetNotEnoughtCredit,BetNotEnoughtCredit);
	}

    void Awake()
    {
        this.showBubble_Hash = Animator.StringToHash("MessageBubbleReveal");
    }

    /// <summary>
    /// The first caller, arriving while activeMessage is None, owns the bubble: it shows its id,
    /// waits 2 s, shows each queued id for 2 s, then goes back to None. A later caller only appends
    /// its id and its coroutine ends at once. Example: A is requested at t=0 and B at t=1, so A
    /// shows from 0 to 2, B from 2 to 4, and the bubble is idle again at 4.
    /// </summary>
    IEnumerator ShowBubbleMesage(MessageID id)
    {
		if (this.activeMessage == MessageID.None)
        {
			this.activeMessage = id;

            this.messageBubbleAnimator.Play(this.showBubble_Hash);

            string message = string.Empty;

            if (id == MessageID.ReachLevelToUnlcokNextScene)
            {
                // Example: if the chosen scene is TropicalFruitFrenzy and its max level is 10, the
                // text is "Reach Level 10 to unlock Vacation House Slot!". Any other scene names
                // Under Water Slot.
                message = "Reach Level " + ExperienceManager.Instance.getMaxLevelPerScene((int)ExperienceManager.Instance.ChosenFromMenuScene)+" to unlock "+((int)ExperienceManager.Instance.ChosenFromMenuScene==(int)GameScenes.TropicalFruitFrenzy?"Vacation House Slot!":"Under Water Slot!");
            } else
            {
                MessageBubbleControllerGS.bubbleMesages.TryGetValue(this.activeMessage, out message);
            }

            this.messageText.text = message;
            

            yield return new WaitForSeconds(2.0f);

            // The count is checked again after every wait, so ids queued while a message is on
            // screen are also shown before the bubble goes idle.
            while (this.messagesQue.Count > 0)
            {
				this.activeMessage = this.messagesQue[0];

                this.messagesQue.RemoveAt(0);

                this.messageBubbleAnimator.Play(this.showBubble_Hash);

                string queuedMessage;
                // A queued unlock hint has its text built now; another queued id with no text
                // keeps the previous bubble's text instead of clearing it.
                if (this.activeMessage == MessageID.ReachLevelToUnlcokNextScene)
                {
                    message = "Reach Level " + ExperienceManager.Instance.getMaxLevelPerScene((int)ExperienceManager.Instance.ChosenFromMenuScene)+" to unlock "+((int)ExperienceManager.Instance.ChosenFromMenuScene==(int)GameScenes.TropicalFruitFrenzy?"Vacation House Slot!":"Under Water Slot!");
                }
                else if (MessageBubbleControllerGS.bubbleMesages.TryGetValue(this.activeMessage, out queuedMessage))
                {
                    message = queuedMessage;
                }

                this.messageText.text = message;

                yield return new WaitForSeconds(2.0f);
            }
            this.activeMessage = MessageID.None;
        } else
        {
            this.messagesQue.Add(id);
        }
    }

    void PlayBubblePopSound()
    {
        if (SoundManager.MUTE == false)
        {
            SoundBubblePop.Play();
        }
    }
   
    /// <summary>
    /// Does not show the hint when the scene is UnderWater, when a bonus game win is pending, when
    /// the level has reached the scene's max, or when the next slot is already unlocked.
    /// </summary>
    void ShwoUnlockSceneMessage()
    {
        if (ExperienceManager.Instance.ChosenFromMenuScene == GameScenes.UnderWater)
        {
            return;
        }

		if (GReelsController.Instance.BonusGameWinAmount>0)
		{
			return;
		}


        if (ExperienceManager.Instance.GetCurentLevelPerChosenScene()>=ExperienceManager.Instance.getMaxLevelPerScene((int)ExperienceManager.Instance.ChosenFromMenuScene))
        {
            return;
        }

        // TropicalFruitFrenzy leads to scene 2 and VacationHouse leads to scene 3. A cleared lock
        // flag means that slot is already open, so the hint would be pointless.
        if ((int)ExperienceManager.Instance.ChosenFromMenuScene == (int)GameScenes.TropicalFruitFrenzy && !GameDataManager.persData.LockedScene2)
        {
            return;
        }

        if (ExperienceManager.Instance.ChosenFromMenuScene == GameScenes.VacationHouse && !GameDataManager.persData.LockedScene3)
        {
            return;
        }

        // Invoke looks up the method by its string name, so renaming ShowWelcomeMessage silently
        // stops the hint. The delay is random, between 2 and 3.5 s.
        Invoke("ShowWelcomeMessage",Random.Range(2.0f,3.5f));
    }

    private void ShowWelcomeMessage()
    {
        // The delayed call can arrive after the object has been deactivated, and StartCoroutine
        // cannot run on an inactive object.
        if (gameObject.activeInHierarchy == true)
        {
			StartCoroutine(ShowBubbleMesage(MessageID.ReachLevelToUnlcokNextScene));
        }
        
    }
    
    /// <summary>
    /// Hints appear only after a losing spin, when no bubble is showing, no mini-game line is
    /// active and no scene promotion is pending.
    /// </summary>
    void SpinHasEnded()
    {
        if (gameObject.activeInHierarchy == false)
        {
            return;
        }

        if (this.activeMessage != MessageID.None)
        {
            return;
        }

        if(GReelsController.Instance.mMiniGameLineIndex!=-1)
        {
            return;
        }

		if (Singleton<ExperienceBootleScale>.Instance.AboutToPromoteScene)
        {
            return;
        }

        if (GamesClasses.ReelsPayout.getLastSpinWinAmount() != 0)
        {
            return;
        }

        // The integer Range excludes its upper bound, so i is 0, 1 or 2.
        int i = Random.Range(0, 3);

		// Below 1000 credit, once the 240 s cooldown has passed, the low-credit hint shows on a
		// 2-in-3 chance (i is 0 or 1). The method then returns whether or not the hint was shown,
		// which blocks the other hints for that spin. While the cooldown is running, it falls
		// through to the i-based hints.
		if(GameDataManager.GetTotalCredit() < 1000 )
		{
			if(timerCreditAllmostDepletead == 0f || (Time.time - timerCreditAllmostDepletead > 240f))
			{
				if(i < 2 )
				{
					timerCreditAllmostDepletead = Time.time;

					StartCoroutine(ShowBubbleMesage(MessageID.CreditAllmostDepletead));
				}

				return;

			}
		}

		if(i == 0)
		{
			// Each i selects one hint with its own cooldown: 360 s, 300 s or 420 s. If that
			// cooldown has not elapsed, nothing is shown on this spin.
			if(timerReleseTheTrapFruits == 0f || (Time.time - timerReleseTheTrapFruits > 360f))
			{
                timerReleseTheTrapFruits = Time.time;

                StartCoroutine(ShowBubbleMesage(MessageID.ReleseTheTrapFruits));

                return;
			}
		}

		if(i == 1)
		{
			if(timerInviteFriends == 0f || (Time.time - timerInviteFriends > 300f))
			{
				timerInviteFriends = Time.time;

				StartCoroutine(ShowBubbleMesage(MessageID.InviteFriends));

				return;
			}
		}

        if (i == 2)
        {
            if(timerRateUs == 0f || (Time.time - timerRateUs > 420f))
            {
			    // The rate hint also needs an unrated game and a session win above 2000. Its timer
			    // updates only when the hint is actually shown.
			    if (Singleton<GameDataManager>.Instance.IsGameRatedOnStore() == false && GameStatistics.getSesionWonAmount() > 2000)
			    {
				    timerRateUs = Time.time;
				    StartCoroutine(ShowBubbleMesage(MessageID.RateUs));
			    }
            }
		}

    }

    void BetNotEnoughtCredit()
    {
        // Gives 0 or 1, choosing between the two low-credit messages with roughly equal odds.
        int randomNumber = Random.Range(0, 2);

        if (randomNumber == 0)
        {
            StartCoroutine(ShowBubbleMesage(MessageID.NotEnoughtCredidBuySuff));

            return;
        }

        if (randomNumber == 1)
        {
            StartCoroutine(ShowBubbleMesage(MessageID.NotEnoughtCreditShreGame));

            return;
        }
    }
	
}
