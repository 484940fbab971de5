/*
 * Shows a speech bubble with one message at a time, taking texts from a static id-to-string table
 * and adding live numbers for shark distance, big prize and session win. ShowBubbleMesage is a
 * coroutine that owns the bubble while activeMessage is not None: requests that arrive in the
 * meantime go to messagesQue, and the coroutine drains that queue at three seconds per message
 * before popping the bubble. Game events decide which message to request, and a dice roll drops
 * pending ones. For some hints, a pointing hand is turned on at the health or buy button.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class MessageBubbleController : MonoBehaviour {
	
	public enum MessageID {
		StartMessage1,
		StartMessage2,
		JellyFishWarning,
        YouHaveStepedOnAJellyFish,
        YouHaveStepedOnABomb,
        YeahaTheSharkIsDownForAroll,
		CostumSharkPosition,
		FishGotHealed,
		UseAidKit,
		UseBomb,
		BuyStuff,
		CurentSessionWin,
        CarefullNotToKillyourselsf,
        OutOfBombs,
        BigPrizeValue,
        PreesTheMultipliersToPlantBombs,
        None
	};

	/// <summary>
	/// CostumSharkPosition has no entry because its text is built in ShowBubbleMesage; the
	/// CurentSessionWin and BigPrizeValue entries are prefixes that get a coin amount appended.
	/// </summary>
	public static Dictionary<MessageID, string> bubbleMesages = new Dictionary<MessageID, string>() {
		{MessageID.StartMessage1, "Fast Fishy!!\nHelp me recover the treasure!" },
		{MessageID.StartMessage2, "Lose the shark and reach the  Treasure!!" },
		{MessageID.YeahaTheSharkIsDownForAroll, "YEY! The shark will miss a turn!" },
		{MessageID.JellyFishWarning, "Wachout!\nThe Jellyfish\nwill make you sick!!" },
		{MessageID.FishGotHealed, "Muah!!\nYou're as good as new." },
		{MessageID.UseAidKit, "Fishy, you need healing!" },
		{MessageID.UseBomb, "Plant Bombs on the multipliers, to slow down the shark."  },
		{MessageID.BuyStuff, "Buy more items, to help you finish your quest." },
		{MessageID.CurentSessionWin, "Keep it up, you won " },
		{MessageID.CarefullNotToKillyourselsf, "Place bombs wisely, so you don't hurt yourself." },
		{MessageID.YouHaveStepedOnABomb, "Ohh...Your plot backfired." },
		{MessageID.YouHaveStepedOnAJellyFish, "Ouch, you will miss a turn!" },
        {MessageID.OutOfBombs, "Oups! You're out of bombs."},
        {MessageID.BigPrizeValue, "Reach the final prize and win extra" },
		{MessageID.PreesTheMultipliersToPlantBombs, "<color=green>Press</color> the star shape multipliers to plant <color=green>bombs</color>." }
    };

	public Animator messageBubbleAnimator;
	public TextMeshPro messageText;
	public PowerUpHealth  buttonHealth;
	public BuyPowerUpsButton buttonBuy;

    public AudioSource SoundBubblePop;

	#region paramHashes 
	int showBubble_Hash;
	int pop_Hash;
	#endregion paramHashes

	/// <summary>
	/// FIFO of ids requested while a bubble is showing; activeMessage returns to None only at the
	/// end of the coroutine that holds the bubble.
	/// </summary>
	List<MessageID>messagesQue = new List<MessageID>();
	MessageID activeMessage = MessageID.None;
	void OnEnable (){
		EventManager.StartListening (EventsInGame.CollectAnimationsFinihed, CollectAnimationsFinihed);
		EventManager.StartListening (EventsInGame.ClownFishHealed, ClownFishHitHealed);
		EventManager.StartListening (EventsInGame.OutOfBombs, OutOfBombs);
		EventManager.StartListening (EventsInGame.RollTheDiceButtonPressed, ClearMessageQue);
        EventManager.StartListening(EventsInGame.ShowPlantBombsMessage, ShowPlantBombsMessage);
    }
	void OnDisable () {
		EventManager.StopListening (EventsInGame.CollectAnimationsFinihed, CollectAnimationsFinihed);
		EventManager.StopListening (EventsInGame.ClownFishHealed, ClownFishHitHealed);
		EventManager.StopListening (EventsInGame.OutOfBombs, OutOfBombs);
		EventManager.StopListening(EventsInGame.RollTheDiceButtonPressed, ClearMessageQue);
		EventManager.StopListening(EventsInGame.ShowPlantBombsMessage, ShowPlantBombsMessage);


    }
	void Awake () {
		#region paramHashConvert
		showBubble_Hash = Animator.StringToHash("MessageBubbleReveal");
		pop_Hash = Animator.StringToHash("Pop");
		#endregion paramHashConvert
	}

	void Start () {
		// Started by name so that the welcome message comes half a second after Start.
		StartCoroutine( "ShowWelcomeMessage");
	}
	IEnumerator ShowBubbleMesage(MessageID id){
        // Only a caller that finds the bubble free takes it; any other call appends its id and its
        // coroutine ends at once.
        if(activeMessage == MessageID.None){
			activeMessage = id;
			messageBubbleAnimator.Play( showBubble_Hash );
			string message;
			if(id == MessageID.CostumSharkPosition){
				// Distance is fish position minus shark position; for example, a fish at 9 and a
				// shark at 4 gives "The Shark is 5 steps away.".
				message = "The Shark is " + (Singleton<BonusGamePayout>.Instance.ClownFishPosition -Singleton<BonusGamePayout>.Instance.SharkPostion) + " steps away.";
			} else if(id == MessageID.BigPrizeValue){
                bubbleMesages.TryGetValue(id, out message);
                // Prize is the current big multiplier times the saved bet; for example, multiplier
                // 50 with bet 2 appends " 100 coins".
                message = message + " " + Singleton<BonusGamePayout>.Instance.CurBigMultiplier * GameDataManager.persData.CurentBet + " coins";
            }else if(id == MessageID.CurentSessionWin){
				bubbleMesages.TryGetValue(id, out message);
				message = message + " " + Singleton<BonusGamePayout>.Instance.CurentSesionWinAmount + " coins so far!";
			}else{
				bubbleMesages.TryGetValue(id, out message);
			}
			// StartMessageActions reads activeMessage, so activeMessage must be set before this
			// call to pick the right button. The calls with false return without doing anything.
			StartMessageActions (true);
			messageText.text = message;
			yield return new WaitForSeconds(3.0f);
			StartMessageActions (false);
			// Messages queued during the wait are shown back to back in the same bubble with no
			// pop between them, and each replays the reveal animation.
			while(messagesQue.Count > 0) {
				activeMessage = messagesQue[0];
				messagesQue.RemoveAt( 0 );
				messageBubbleAnimator.Play( showBubble_Hash );
				if(activeMessage == MessageID.CostumSharkPosition){
					message = "The Shark is " + (Singleton<BonusGamePayout>.Instance.ClownFishPosition -Singleton<BonusGamePayout>.Instance.SharkPostion) + " away.";
				} else if(activeMessage == MessageID.BigPrizeValue){
					bubbleMesages.TryGetValue(activeMessage, out message);
					message = message + " " + Singleton<BonusGamePayout>.Instance.CurBigMultiplier * GameDataManager.persData.CurentBet + " coins";
				} else if(activeMessage == MessageID.CurentSessionWin){
					bubbleMesages.TryGetValue(activeMessage, out message);
					message = message + " " + Singleton<BonusGamePayout>.Instance.CurentSesionWinAmount + " coins so far!";
				} else{
					bubbleMesages.TryGetValue(activeMessage, out message);
				}
				StartMessageActions (true);
				messageText.text = message;
				yield return new WaitForSeconds(3.0f);
				StartMessageActions (false);
			}
			// Pop is raised for half a second and then lowered. activeMessage is reset only after
			// that, so new requests queue during the pop and are shown after it.
			yield return new WaitForSeconds(1.0f);
			messageBubbleAnimator.SetBool(pop_Hash, true );
			yield return new WaitForSeconds(0.5f);
			messageBubbleAnimator.SetBool(pop_Hash, false );
			activeMessage = MessageID.None;
			// An id queued during the closing waits starts a fresh coroutine, which finds
			// activeMessage None and takes the bubble again.
			if(messagesQue.Count > 0) {
				MessageID next = messagesQue[0];
				messagesQue.RemoveAt( 0 );
				StartCoroutine(ShowBubbleMesage(next));
			}
		} else{
			messagesQue.Add(id);
		}
	}

    IEnumerator ShowWelcomeMessage (){
		yield return new WaitForSeconds (0.5f);
		// Integer Random.Range excludes its upper bound, so 0 and 1 each select one of the two
		// welcome texts.
		StartCoroutine( ShowBubbleMesage( (Random.Range(0, 2)== 0) ? MessageID.StartMessage1 : MessageID.StartMessage2) );
	}

	void PlayBubblePopSound() {
        if(SoundBubblePop != null && !SoundManager.MUTE) {
            SoundBubblePop.Play();
        }
	}

    #region event_Handlers

    /// <summary>
    /// Returns early when the shark has caught the fish, when the fish is at or past the final
    /// multiplier, or while the tutorial runs. Otherwise it requests a few messages, which queue
    /// behind one another.
    /// </summary>
    void CollectAnimationsFinihed () {
		if(Singleton<BonusGamePayout>.Instance.SharkPostion == Singleton<BonusGamePayout>.Instance.ClownFishPosition) {
			return;
		}
		if(Singleton<BonusGamePayout>.Instance.ClownFishPosition >=Singleton<BonusSceneController>.Instance.mFinalMultiplier.MultiplierIndex){
			return;
		}
		if(BonusTutorialController.IsTutorialOn) {
			return;
		}
		// bubblepoped counts the fish-skip and shark-skip branches. When it stays 0, the distance
		// hint and a random hint can both be requested, and the second one queues behind the
		// first.
		int bubblepoped = 0;
		if(Singleton<BonusGamePayout>.Instance.FishSkypsADiceRoll && activeMessage == MessageID.None){
			// A float in [0, 1.99) exceeds 1 about half the time (0.99/1.99), which picks a
			// healing or buy prompt. Otherwise the message names the trap under the fish, and
			// nothing is shown if there is neither a bomb nor a jellyfish there, though
			// bubblepoped is still counted.
			if(Random.Range(0f, 1.99f) > 1f) {
				if(GameDataManager.persData.NrOfFirstAids > 0) {
					StartCoroutine(ShowBubbleMesage(MessageID.UseAidKit));
				}else{
					StartCoroutine(ShowBubbleMesage(MessageID.BuyStuff));
				}
			} else{
				if(Singleton<BonusGamePayout>.Instance.getTrapOnPostion(Singleton<BonusGamePayout>.Instance.ClownFishPosition) == BonusGamePayout.Traps.Bomb) {
					StartCoroutine(ShowBubbleMesage(MessageID.YouHaveStepedOnABomb));
				} else if(Singleton<BonusGamePayout>.Instance.getTrapOnPostion(Singleton<BonusGamePayout>.Instance.ClownFishPosition) == BonusGamePayout.Traps.Meduza) {
					StartCoroutine(ShowBubbleMesage(MessageID.YouHaveStepedOnAJellyFish));
				}
			}
			bubblepoped ++;
		}
		if(Singleton<BonusGamePayout>.Instance.SharkSkypsADiceRoll){
			StartCoroutine(ShowBubbleMesage(MessageID.YeahaTheSharkIsDownForAroll));
			bubblepoped ++;
		}
		// Requested only when the shark trails by more than three steps; for example, a fish at 10
		// and a shark at 6.
		if(Singleton<BonusGamePayout>.Instance.SharkPostion < (Singleton<BonusGamePayout>.Instance.ClownFishPosition - 3) && bubblepoped == 0){
			StartCoroutine(ShowBubbleMesage(MessageID.CostumSharkPosition));
		}
		//show random
		if(bubblepoped == 0){
            // idx is 0..3. A value of 0 asks the player to use a bomb, but only if bombs are
            // owned. Values 1 and 2 show the prize and the session win. A value of 3 shows
            // nothing.
            int idx = Random.Range(0, 4);
            if (GameDataManager.persData.NrOfBomsbs > 0 && idx == 0)
            {
                StartCoroutine(ShowBubbleMesage( MessageID.UseBomb));
            } else if( idx == 1){
				StartCoroutine(ShowBubbleMesage(MessageID.BigPrizeValue));
			} else if( idx == 2){
				StartCoroutine(ShowBubbleMesage(MessageID.CurentSessionWin));
			}
		}
	}

	/// <summary>
	/// This message is dropped rather than queued if a bubble is already showing.
	/// </summary>
	void ClownFishHitHealed () {
		if(activeMessage == MessageID.None) {
			StartCoroutine(ShowBubbleMesage(MessageID.FishGotHealed));
		}
	}

	void StartMessageActions (bool enable) {
		if(!enable) {
			return;
		}
		if(activeMessage == MessageID.UseAidKit) {
			buttonHealth.ShowPointingHand( enable );
		}else if(activeMessage == MessageID.BuyStuff) {
			buttonBuy.ShowPointingHand( enable );
		}else if(activeMessage == MessageID.YouHaveStepedOnABomb || activeMessage == MessageID.YouHaveStepedOnAJellyFish) {
			
			if(GameDataManager.persData.NrOfFirstAids > 0) {
				buttonHealth.ShowPointingHand(enable);
			} else{
				buttonBuy.ShowPointingHand(enable);
			}
		}
	}
    /// <summary>
    /// A repeat is skipped only while this same message is active; if another message is showing,
    /// the request still enters the queue.
    /// </summary>
    void OutOfBombs () {
        if(activeMessage != MessageID.OutOfBombs){
            StartCoroutine(ShowBubbleMesage(MessageID.OutOfBombs));
        }
    }
    void ShowPlantBombsMessage()
    {
        if (activeMessage != MessageID.PreesTheMultipliersToPlantBombs)
        {
            StartCoroutine(ShowBubbleMesage(MessageID.PreesTheMultipliersToPlantBombs));
        }
    }

	/// <summary>
	/// Only pending ids are dropped; the message currently shown still runs its full timing.
	/// </summary>
	void ClearMessageQue () {
		messagesQue.Clear();
    }
    #endregion event_Handlers
}
