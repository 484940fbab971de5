/*
 * Moves a fish along a track of multiplier positions held by BonusSceneController, and reacts to
 * triggers it passes on the way. sendFishToNewPostion advances and clamps the position index, adds
 * a Bezier2 component for the first leg of the trip and registers OnBezierFinished. The first time
 * that callback fires it loads the second leg from the same point array; the second time it stops
 * the swim effects, removes the Bezier2 and hides the step counter. Update tilts the fish from its
 * frame-to-frame movement. Start records the offset that every later target position is corrected
 * by.
 */
using UnityEngine;

public class Shark : MonoBehaviour
{
    private enum FishState
    {
        SwimSlow,
        SwimFast
    };

    public ParticleSystem swimingParticleSystem;
    public ParticleSystem IdleParticleSystem;
    public ParticleSystem dyziiParticleSystem;
    public DiceRotation sharkDice;
    public AudioSource SoundSharkBite;
    public AudioSource SoundDizzy;
    public NrOfStepsCounter nrOfStepsCounter;

    /// <summary>
    /// Offset from the fish to the first multiplier, captured in Start and subtracted from each
    /// target so the fish keeps the same placement relative to every multiplier.
    /// </summary>
    private Vector3 fishOffsetPostion;
    private Vector3[] bezierPoints;
    private Bezier2 bezierScript;

    /// <summary>
    /// Index into mMiniGameMultipiers; it starts at 0 and sendFishToNewPostion clamps it to at most
    /// Length - 1.
    /// </summary>
    private int curentPostion;

    public int CurentPostion
    {
        get
        {
            return curentPostion;
        }
    }

    private Animator animator;
    private int animatorStateHash;

    private Vector3 previousUpdatePostion;
    private BoxCollider2D boxColider;

    void Awake()
    {
        animator = gameObject.GetComponentInChildren<Animator>();
        boxColider = gameObject.GetComponent<BoxCollider2D>();
        // The parameter hash is cached once so each SetInteger call skips the string lookup.
        animatorStateHash = Animator.StringToHash("State");
    }

    void Start()
    {
        curentPostion = 0;
        previousUpdatePostion = transform.position;
        fishOffsetPostion = Singleton<BonusSceneController>.Instance.mMiniGameMultipiers[curentPostion].transform.position - transform.position;
    }

    void Update()
    {
        // Velocity from the position change since the last frame; any horizontal movement selects
        // LookRotation, otherwise the target is the identity rotation.
        Vector3 velocity = (transform.position - previousUpdatePostion) / Time.deltaTime;
        Quaternion newRot;
        if (velocity.x != 0)
            newRot = Quaternion.LookRotation(velocity);
        else
            newRot = Quaternion.Euler(Vector3.zero);

        // Keeps the current x, y and w components and takes only one third of the target's z
        // component, so only a damped tilt is applied.
        newRot = new Quaternion(transform.rotation.x, transform.rotation.y, newRot.z / 3, transform.rotation.w);
        // The blend factor grows with total play time: after 100 s it is 0.5, and from 200 s on it
        // is 1, so the rotation jumps straight to the target.
        transform.rotation = Quaternion.Slerp(transform.rotation, newRot, Time.time * 0.005f);
        previousUpdatePostion = transform.position;
    }

    void PlaySharkBiteSound()
    {
        if (SoundSharkBite != null && !SoundManager.MUTE)
        {
            SoundSharkBite.Play();
        }
    }

    public void sendFishToNewPostion(int advanceBy, float time)
    {
        swimingParticleSystem.Play();
		animator.SetInteger(animatorStateHash, (int)FishState.SwimFast);
        curentPostion += advanceBy;

        // Clamp example: with 10 multipliers, at index 8 an advance of 3 gives 11, which becomes
        // 9.
        if (curentPostion >= Singleton<BonusSceneController>.Instance.mMiniGameMultipiers.Length)
        {
            curentPostion = Singleton<BonusSceneController>.Instance.mMiniGameMultipiers.Length - 1;
        }
        bezierScript = gameObject.AddComponent<Bezier2>();

        // The end point is the target multiplier minus the stored offset; the fifth argument grows
        // with the step count, for example 2 for an advance of 4.
        bezierPoints = CommonMethods.GetRandomMidpointsArray3(transform.position, Singleton<BonusSceneController>.Instance.mMiniGameMultipiers[curentPostion].transform.position - fishOffsetPostion, 5, 0, 0.5f * advanceBy, 0);
        bezierScript.SetControlPoints(bezierPoints[0], bezierPoints[1], bezierPoints[2], bezierPoints[3]);

        bezierScript.fBezierHasReacheFinalPos = OnBezierFinished;
        // Each of the two legs gets half the time, so the whole trip lasts time.
        bezierScript.runingTime = time / 2;
    }

    void OnBezierFinished()
    {
        // A curve that still starts at bezierPoints[0] is the first leg, so the second leg (points
        // 3 to 6) is loaded; a curve that starts at point 3 fails this test and the trip ends.
        if (bezierPoints[0] == bezierScript.GetcontrolPoints()[0])
        {
            bezierScript.SetControlPoints(bezierPoints[3], bezierPoints[4], bezierPoints[5], bezierPoints[6]);
            bezierScript.ResetBezier();
        }
        else
        {
            swimingParticleSystem.Stop();
            animator.SetInteger(animatorStateHash, (int)FishState.SwimSlow);
            Destroy(GetComponent<Bezier2>());
            nrOfStepsCounter.HideStepsCounter();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "BGFish")
        {
            // Sets an animator state value that is not one of the FishState values.
            animator.SetInteger(animatorStateHash, 3);
            // Replaces any running path with a half-second hop 0.5 units to the right; because
            // bezierPoints is rebuilt here, OnBezierFinished still chains into points 3 to 6 of
            // the new array.
            Destroy(GetComponent<Bezier2>());
            bezierScript = gameObject.AddComponent<Bezier2>();

            bezierScript.fBezierHasReacheFinalPos = OnBezierFinished;
            bezierScript.runingTime = 0.5f;
            bezierPoints = CommonMethods.GetRandomMidpointsArray3(transform.position, new Vector3(transform.position.x + 0.5f, transform.position.y, transform.position.z), 5, 0, 3, 0);
            bezierScript.SetControlPoints(bezierPoints[0], bezierPoints[1], bezierPoints[2], bezierPoints[3]);
            bezierScript.ResetBezier();
            PlaySharkBiteSound();
            nrOfStepsCounter.HideStepsCounter();
        }
        else if (other.gameObject.tag == "BGMultiplierStep")
        {
            // Each step marker the fish crosses counts one step on the counter.
            nrOfStepsCounter.TakeOneStep();
        }
    }

    public void EnableFishBoxCollider()
    {
        boxColider.enabled = true;
    }

    public void PlayFishDizzySound()
    {
        if (SoundDizzy != null && !SoundManager.MUTE)
        {
            SoundDizzy.Play();
        }
    }

    /// <summary>
    /// The same flag freezes sharkDice and switches the dizzy particles on or off.
    /// </summary>
    public void StartDyzziFish(bool dizy)
    {
        sharkDice.SetFrozenDice(dizy);
        if (dizy)
            dyziiParticleSystem.Play();
        else
            dyziiParticleSystem.Stop();
    }

    public void ShowStepsCounter(int advanceBy)
    {
        nrOfStepsCounter.ShowStepsCounter(advanceBy);
    }
}
