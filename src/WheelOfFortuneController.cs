/*
 * Runs a wheel-of-fortune bonus game. Start measures each slice's angle range from the pin
 * positions and loads multipliers from WheelOfFortunePayout. Spin, raised by an event, asks the
 * payout for the winning slice and interpolates the wheel's z rotation several full turns back to
 * a random angle inside that slice. Update tracks the slice under the wheel's angle and reports a
 * win or a loss when the spin ends. WheelIsInPostion and DestroyWheel finish the wheel's entry and
 * exit.
 */
using UnityEngine;
using TMPro;
using Facebook.Unity;

public class WheelOfFortuneController : MonoBehaviour
{
    public GameObject wheelRotatingPart;
    private HingeJoint2D mHingeJoint;
    private Rigidbody2D rbd;

    public GameObject[] wheelPins;
    public SliceController[] wheelSlices;
    /// <summary>
    /// For each slice, [0] is its start angle and [1] its end angle, in degrees from 0 to 360.
    /// </summary>
    private float[][] slicesAngles;
    public GameObject pintTip;

    public AudioSource mWheelOfFortuneSound;
    public AudioSource mWheelOfFortuneSliceSound;

    public TextMeshPro spinTheReelsMessage;
    public WheelOfFortunePayout payout;

    private float torque;
    private int enabledSliceId;
    private bool isSpinnning;
    private float targetAngle;
    /// <summary>
    /// targetAngle is the final rotation, usually a large negative value; targetRotationAngle is
    /// the angle between 0 and 360 chosen inside the winning slice.
    /// </summary>
    private float targetRotationAngle;
    private int curentWinningSlice;

    public AudioSource mWonSliceSound;
    public AudioSource mLostSliceSound;

    public SpriteRenderer frozenCenter;

    IGInterpolatorArray interpWheelRot = new IGInterpolatorArray();
    GamesClasses.Interpoler frozenCenterInterp = new GamesClasses.Interpoler(0, 0, 0);



	// Use this for initialization
	void Awake () {
        mHingeJoint = wheelRotatingPart.GetComponent<HingeJoint2D>();
        rbd = wheelRotatingPart.GetComponent<Rigidbody2D>();
        // Replaces whatever was assigned to the public field with this object's AudioSource.
        mWheelOfFortuneSound = this.gameObject.GetComponent<AudioSource>();
    }

    void EnableWheelColisions(bool enable)
    {
        if (enable)
        {
            mHingeJoint.enabled = true;
        }
        else
        {
            mHingeJoint.enabled = false;
        }
    }

    void OnEnable()
    {
        // OnDisable removes each subscription.
        EventManager.StartListening(EventsInGame.StartSpinWheelOfFortune, Spin);
        EventManager.StartListening(EventsInGame.SpinHasStarted, ClearWheelFromScene);
        EventManager.StartListening(EventsInGame.DoubleGameCollected, DoubleGameCollected);

        this.GetComponent<Animator>().enabled = true;
    
    }

    void OnDisable() {
        EventManager.StopListening(EventsInGame.SpinHasStarted,ClearWheelFromScene);
        EventManager.StopListening(EventsInGame.StartSpinWheelOfFortune, Spin);
        EventManager.StopListening(EventsInGame.DoubleGameCollected, DoubleGameCollected);
    }


    // Use this for initialization
    void Start ()
    {
        // Must run before FindHilitedSlice, which reads slicesAngles.
        calculateSlicesAngles();
        // Slice i takes multiplier i, so curBonusMultipliers needs at least as many entries as
        // wheelSlices.
        payout.GenerateBonusGameMultipliers(Singleton<GReelsController>.Instance.MiniGameSymbolsCount, GameDataManager.persData.CurentBet);

        for (int i = 0; i < wheelSlices.Length; i++)
        {
            wheelSlices[i].EnableSlice(false);
            wheelSlices[i].setSliceMultiplier(payout.curBonusMultipliers[i]);
        }
        enabledSliceId = FindHilitedSlice();
        wheelSlices[enabledSliceId].EnableSlice(true);
    }
	// Update is called once per frame
	void Update ()
    {
        // The highlight is recomputed every frame from the current angle, and the tick sound plays
        // on each change.
        int oldHiliteSlice = enabledSliceId;
        enabledSliceId = FindHilitedSlice();
        if (enabledSliceId != oldHiliteSlice)
        {
            wheelSlices[oldHiliteSlice].EnableSlice(false);
            wheelSlices[enabledSliceId].EnableSlice(true);

            PlaySoundWheelOfFortuneSlice();
        }

        if (isSpinnning)
        {

            interpWheelRot.Update(Time.deltaTime);
            wheelRotatingPart.transform.rotation = Quaternion.Euler(wheelRotatingPart.transform.rotation.x, wheelRotatingPart.transform.rotation.y, interpWheelRot.currentValue);
            // The rotation runs toward lower angles, so reaching or passing targetAngle ends the
            // spin.
            if (interpWheelRot.currentValue <= targetAngle)
            {
                isSpinnning = false;
                EnableWheelColisions(true);
                int curentHilitedSlick = FindHilitedSlice();
                wheelSlices[curentHilitedSlick].EnableWinSliceAnimations();

                // A zero WinAmount from the payout counts as a loss.
                if (payout.WinAmount == 0)
                {
                    EventManager.TriggerEvent(EventsInGame.DoubleGameEndedYouLost);
                    // Starts a new interpolation for the overlay's alpha, which the block below
                    // applies each frame while the overlay is active.
                    frozenCenterInterp = new GamesClasses.Interpoler(0, 1, 0.5f);
                    frozenCenter.gameObject.SetActive(true);

                    wheelSlices[curentHilitedSlick].SetSliceSimbolSortingOrder(38);

                    PlayLostSliceSound();

                    spinTheReelsMessage.gameObject.SetActive(true);
                    spinTheReelsMessage.text = "Better luck next time!\nSpin the reels!";
                }
                else
                {
                    PlaySoundWonSlice();

                    spinTheReelsMessage.gameObject.SetActive(true);
                    spinTheReelsMessage.text = "You won <size=1.2>" + payout.CurentSesionWinAmount + "</size> coins!\nSpin the reels!";

                    EventManager.TriggerEvent(EventsInGame.DoubleGameEndedYouWon);
                }
            }
        }

        if (frozenCenter.gameObject.activeSelf)
        {


            float newAlphaChanel = frozenCenterInterp.getCurentValue(Time.deltaTime);
            Color c = frozenCenter.color;
            c.a = newAlphaChanel;
            frozenCenter.color = c;
           
        }
    }

    void PlaySoundWheelOfFortune()
    {
        if(!SoundManager.MUTE && !mWheelOfFortuneSound.isPlaying)
            mWheelOfFortuneSound.Play();
    }

    void PlaySoundWheelOfFortuneSlice()
    {
        if (!SoundManager.MUTE && !mWheelOfFortuneSliceSound.isPlaying)
        {
            mWheelOfFortuneSliceSound.Play();
           
        }
    }

    public void Spin()
    {
        // The hinge joint stays off during the scripted rotation and is turned back on when the
        // spin ends.
        EnableWheelColisions(false);
        isSpinnning = true;

        //determine curernt winning slice id
        curentWinningSlice = payout.getSpinResults();
       
        float curentAngle = wheelRotatingPart.transform.eulerAngles.z;
        // Keeps 4 degrees from the slice's start and 10 from its end; a slice spanning 30 to 75
        // gives a target between 34 and 65.
        targetRotationAngle = Random.Range(slicesAngles[curentWinningSlice][0]+4, slicesAngles[curentWinningSlice][1]-10);

        float rem = curentAngle % 360;
        // eulerAngles.z lies between 0 and 360, so curentAngle minus rem is 0 and the target is 5
        // to 11 full turns backwards plus the slice angle; e.g. 7 turns with a target of 50 gives
        // -2470.
        targetAngle = curentAngle - rem - 360 * Random.Range(5, 12) + targetRotationAngle;
        // Duration grows with distance: from 100 to -2470 is 2570 degrees, so the segment lasts
        // 7.71 seconds.
        int rotationTime = Mathf.Abs((int)(targetAngle - curentAngle));


        interpWheelRot = new IGInterpolatorArray();
        interpWheelRot.Clear();
        interpWheelRot.AddNewSegment(curentAngle, (float)(targetAngle), rotationTime * 0.003f, 2);
        interpWheelRot.Start();
        wheelSlices[FindHilitedSlice()].DisableWinSliceAnimations();

        PlaySoundWheelOfFortune();
    }

    int FindHilitedSlice()
    {
        // Abs keeps the angle non-negative; it is then matched against inclusive ranges, so a
        // shared boundary goes to the lower index.
        float angle = Mathf.Abs(wheelRotatingPart.transform.eulerAngles.z % 360);

        for (int i = 0; i < wheelSlices.Length; i++)
        {
            if (angle >= slicesAngles[i][0] && angle <= slicesAngles[i][1])
                return i;
        }
        Debug.LogError("errr could not find highlited");
        return -1;
    }

    public void WheelIsInPostion()
    {
        // Stops the animator, announces WheelIsInPostion and re-enables the hinge joint so the
        // wheel is free to turn.
        this.GetComponent<Animator>().enabled = false;
        EventManager.TriggerEvent(EventsInGame.WheelIsInPostion);
        EnableWheelColisions(true);
    }

    void ClearWheelFromScene()
    {
        this.GetComponent<Animator>().enabled = true;
        // Plays the exit clip when a reel spin starts.
        this.GetComponent<Animator>().Play("WheelExitsScene");
    }
    public void DestroyWheel()
    {
        // Destroys the parent, so the whole wheel object goes, then shows an interstitial ad.
        Destroy(this.transform.parent.gameObject);
        Singleton<AdmobInterstitial>.Instance.ShowInterstitialDoubleGame();
    }

    float AngleBetweenVector2(Vector2 vec1, Vector2 vec2)
    {
        Vector2 diference = vec2 - vec1;
        return Vector2.Angle(Vector2.right, diference);
    }

    private void calculateSlicesAngles()
    {
        slicesAngles = new float[wheelSlices.Length][];
        Vector2 diference = (wheelRotatingPart.transform.position - wheelPins[0].transform.position);
        float startAngle = 0;
        for (int i = 0; i < wheelSlices.Length; i++)
        {
            slicesAngles[i] = new float[2];
            slicesAngles[i][0] = startAngle;
            Vector2 diference2 = (wheelRotatingPart.transform.position - wheelPins[(i+1) % wheelPins.Length].transform.position);
            // Vector2.Angle is unsigned, from 0 to 180, so past the half-turn the angle from pin 0
            // to the next pin shrinks again.
            startAngle = Vector2.Angle(diference, diference2);
            slicesAngles[i][1] = startAngle;

            if (slicesAngles[i][0] > slicesAngles[i][1])
            {
                // Mirrors such an end: with eight evenly spaced pins, slice 4 starts at 180 and
                // measures 135, so its end becomes 225; the last slice, measured back to pin 0,
                // ends at 360.
                slicesAngles[i][1] = 360 - slicesAngles[i][1];
                startAngle = slicesAngles[i][1];
            }
        }
    }

    void PlaySoundWonSlice()
    {
        if (!SoundManager.MUTE && !mWonSliceSound.isPlaying)
            mWonSliceSound.Play();
    }
    void PlayLostSliceSound()
    {
        if (!SoundManager.MUTE && !mLostSliceSound.isPlaying)
            mLostSliceSound.Play();
    }
       
    void DoubleGameCollected() {
        PlaySoundWonSlice();

        spinTheReelsMessage.gameObject.SetActive(true);
        // Reports the amount from getGambleAmount, along with the won-slice sound.
        spinTheReelsMessage.text = "Collected <size=1.2>" + payout.getGambleAmount() + "</size> coins!\nSpin the reels!";
    }
}
