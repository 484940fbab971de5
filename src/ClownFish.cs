/*
 * Moves the player fish from one multiplier to the next along two chained Bezier segments, and
 * drives its swim animation, particles and sounds. Each move adds a Bezier2 that reports its end
 * to OnBezierFinished, which either starts the second segment or removes the component and ends
 * the move. Dizzy and heal effects run on timers and coroutines, while a shark contact replaces
 * the path with an escape arc and ends the bonus game. BGMultiplierStep triggers count down the
 * steps counter during a move.
 */
using UnityEngine;
using System.Collections;

public class ClownFish : MonoBehaviour
{

	public ParticleSystem swimingParticleSystem;
	public ParticleSystem gameOverParticleSystem;
	public ParticleSystem dyziiParticleSystem;
	public ParticleSystem healedParticleSystem;
	public ParticleSystem breakStrartbubleParticleSystem;

	public GameObject startbuble;

	public DiceRotation fishDice;

	public AudioSource SoundFishMovingLoop;
	public AudioSource SoundDizzy;

	/// <summary>
	/// Offset from the fish to multiplier 1, measured at start and subtracted from every target, so
	/// the fish keeps the same placement beside each multiplier.
	/// </summary>
	private Vector3 fishOffsetPostion;
	
	private Vector3[] bezierPoints;
	private Bezier2 bezierScript;
	private int curentPostion;
	private Animator animator;
	private int animatorStateHash;
	private Vector3 previousUpdatePostion;
	private BoxCollider boxColider;
	public NrOfStepsCounter nrOfStepsCounter;

	/// <summary>
	/// The first BGMultiplierStep contact is skipped, presumably the one at the start position;
	/// every later contact takes one step off the counter.
	/// </summary>
	private bool ignoreStartBGMultiplierStep = true;
	
	public int CurentPostion {
				get { return curentPostion; }
	}

	void Awake(){
		animator = gameObject.GetComponentInChildren<Animator> ();
		boxColider = gameObject.GetComponent<BoxCollider> ();
		animatorStateHash = Animator.StringToHash("State");
	}
	
	void Start ()
	{
		curentPostion = 1;
		previousUpdatePostion = transform.position;
		// Start must run after BonusSceneController has its multiplier array, because index 1 is
		// read here.
		fishOffsetPostion = BonusSceneController.Instance.mMiniGameMultipiers[curentPostion].transform.position - transform.position;
		dyziiParticleSystem.gameObject.SetActive (false);
		healedParticleSystem.gameObject.SetActive (false);
	}

    void OnEnable()
    {
        EventManager.StartListening(EventsInGame.ClownFishHealed, ClownFishHealed);
    }

    void OnDisable()
    {
        EventManager.StopListening(EventsInGame.ClownFishHealed, ClownFishHealed);
    }

	void Update(){
		// Velocity since the last frame; only a nonzero X component produces a look rotation.
		Vector3 direction = (transform.position - previousUpdatePostion) / Time.deltaTime;
		Quaternion direction2;
		if (direction.x != 0) {
			direction2 = Quaternion.LookRotation (direction);
		} else {
			direction2 = Quaternion.Euler(Vector3.zero);
		}

		direction2 = new Quaternion (transform.rotation.x, transform.rotation.y, direction2.z, transform.rotation.w);
		// The blend fraction grows with total play time, for example 0.5 after 100 s, and reaches
		// 1 after 200 s, when the rotation snaps to the target every frame.
		transform.rotation = Quaternion.Slerp (transform.rotation, direction2, Time.time*0.005f);
		previousUpdatePostion = transform.position;
	}

	private void PlayFishMovingSound(){
		if ((SoundFishMovingLoop != null) && (SoundManager.MUTE == false)) {
			SoundFishMovingLoop.Play();
		}
	}

	public void PlayFishDizzySound(){
		if ((SoundDizzy != null) && (SoundManager.MUTE == false)) {
			SoundDizzy.Play();
		}
	}

	private void StopFishMovingSound(){
		if (SoundFishMovingLoop != null) {
			SoundFishMovingLoop.Stop();
		}
	}

	private enum FishState {
		SwimSlow,
		SwimFast
	}

	/// <summary>
	/// Advances the index by advanceBy and heads for that multiplier, or for the final multiplier
	/// once the index passes the end of the array. The code reads points 0 to 6 as two cubic
	/// segments that share point 3.
	/// </summary>
	public void sendFishToNewPostion(int advanceBy, float time){
		if (startbuble.activeSelf == true) {
			startbuble.SetActive(false);
			breakStrartbubleParticleSystem.Play();
		}
		swimingParticleSystem.Play ();
		animator.SetInteger(animatorStateHash, (int)FishState.SwimFast);
		curentPostion += advanceBy;
		// A fresh Bezier2 is added for every move and destroyed when the second segment ends.
		bezierScript = gameObject.AddComponent<Bezier2>();
		if (curentPostion < BonusSceneController.Instance.mMiniGameMultipiers.Length) {
			bezierPoints = CommonMethods.GetRandomMidpointsArray3 (transform.position, BonusSceneController.Instance.mMiniGameMultipiers [curentPostion].transform.position - fishOffsetPostion, 5, 0f, 0.5f*advanceBy, 0);
		} else {
			bezierPoints = CommonMethods.GetRandomMidpointsArray3 (transform.position, BonusSceneController.Instance.mFinalMultiplier.transform.position - fishOffsetPostion, 5, 0f, 0.5f*advanceBy, 0);
			if((curentPostion-BonusSceneController.Instance.mMiniGameMultipiers.Length) > 0){
				// Overshooting the array shortens the trip. For example, with a length of 10, an
				// index of 12, advanceBy 4 and time 4, the overshoot is 2, so time becomes 4 -
				// 2*(4/4) = 2.
				time -= (curentPostion-BonusSceneController.Instance.mMiniGameMultipiers.Length)*(time/advanceBy);
			}
		}
		bezierScript.SetControlPoints(bezierPoints[0], bezierPoints[1], bezierPoints[2], bezierPoints[3]);
		bezierScript.fBezierHasReacheFinalPos += OnBezierFinished;
		// Each of the two segments gets half of the total time.
		bezierScript.runingTime = time/2;
		PlayFishMovingSound ();
	}

	private void OnBezierFinished()
	{
		// The segment is identified by its start point: if it still begins at point 0, the first
		// half just ended, so points 3 to 6 are loaded and the curve restarts.
		if (bezierPoints [0] == bezierScript.GetcontrolPoints () [0]) {
			bezierScript.SetControlPoints (bezierPoints [3], bezierPoints [4], bezierPoints [5], bezierPoints [6]);
			bezierScript.ResetBezier ();
		} else {
			swimingParticleSystem.Stop ();
			animator.SetInteger (animatorStateHash, (int)FishState.SwimSlow);
			// The end of the second segment stops the swim effects and sound and hides the step
			// counter.
			Destroy (GetComponent<Bezier2> ());
			StopFishMovingSound ();
			nrOfStepsCounter.HideStepsCounter();
		}
	}

	public void EnableFishBoxCollider(){
		boxColider.enabled = true;
	}

	/// <summary>
	/// Also shows or hides the ice cube on the fish's die. When dizziness is turned off, the
	/// particles stop at once, and their object is deactivated one second later so the existing
	/// particles can fade.
	/// </summary>
	public void StartDyzziFish(bool dizy){
		fishDice.SetFrozenDice (dizy);
		if (dizy) {
			// A heal's pending turn-off is dropped and its stopped particles play again.
			CancelInvoke("DisableDziiParticleSystem");
			dyziiParticleSystem.gameObject.SetActive (dizy);
			dyziiParticleSystem.Play ();
		} else {
			dyziiParticleSystem.Stop ();
			Invoke("DisableDziiParticleSystem" , 1f);
		}
	}


	
	private void DisableDziiParticleSystem(){
		dyziiParticleSystem.gameObject.SetActive (false);
	}

	public void ClownFishHealed(){
		StartCoroutine(Heale());
	}

	/// <summary>
	/// Timeline after a heal event: at 2 s dizziness is cleared and the healed and swim particles
	/// start, at 5.5 s the healed particles stop, and at 6.5 s both effects are switched off.
	/// </summary>
	IEnumerator Heale(){
		yield return new WaitForSeconds(2f);
		StartDyzziFish (false);
		healedParticleSystem.gameObject.SetActive (true);
		swimingParticleSystem.Play ();
		yield return new WaitForSeconds (3.5f);
		healedParticleSystem.Stop ();
		yield return new WaitForSeconds (1f);
		DisableHealedParticleSystem ();
	}

	private void DisableHealedParticleSystem(){
		swimingParticleSystem.Stop ();
		healedParticleSystem.gameObject.SetActive (false);
	}

	void OnTriggerEnter (Collider other)
	{
		// A shark contact swaps any running path for a one-second arc up 15 and right 5, stops the
		// camera from following, and raises BonusGameEnded along with an analytics event that
		// depends on whether the tutorial is on.
		if (other.gameObject.name == "SharkRoot") {
			Destroy (GetComponent<Bezier2> ());
			bezierScript = gameObject.AddComponent<Bezier2> ();
			bezierScript.fBezierHasReacheFinalPos += OnBezierFinished;
			bezierScript.runingTime = 1f;
			
			bezierPoints = CommonMethods.GetRandomMidpointsArray3 (transform.position, new Vector3 (transform.position.x + 5, transform.position.y + 15, transform.position.z), 5, 0f, 3f, 0);
			
			bezierScript.SetControlPoints (bezierPoints [0], bezierPoints [1], bezierPoints [2], bezierPoints [3]);
			bezierScript.ResetBezier ();
			animator.SetInteger (animatorStateHash, (int)FishState.SwimFast);
			CameraFallow.Instance.StopFollowingPlayer ();
			gameOverParticleSystem.Play ();
			dyziiParticleSystem.gameObject.SetActive (false);
			// Disabling the collider keeps later contacts from repeating the game-over sequence.
			boxColider.enabled = false;
			EventManager.TriggerEvent (EventsInGame.BonusGameEnded);
			if (BonusTutorialController.IsTutorialOn) {
				UnityEngine.Analytics.Analytics.CustomEvent ("BonusGameEnded_TutorialOn");
			} else {
				UnityEngine.Analytics.Analytics.CustomEvent ("BonusGameEnded_TutorialOff");
			}
		} else if (other.gameObject.tag == "BGMultiplierStep") {
			if(ignoreStartBGMultiplierStep){
				ignoreStartBGMultiplierStep = false;
			}else{
				nrOfStepsCounter.TakeOneStep();
			}
			
		}

	}

	public void ShowStepsCounter(int advanceBy){
		nrOfStepsCounter.ShowStepsCounter(advanceBy);
	}
}
