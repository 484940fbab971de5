/*
 * Runs a spin of fruit-cube reels. It picks results through the payout object, blows the visible
 * cubes away with wind, shatters or pools them, and has FruitsGenerator drop the new cubes. Spin
 * and StartDoubeGame both reach clearCubesBeforeSpin; its coroutines share the tempVisibleElements
 * grid and the applyWindForceToCubes flag that FixedUpdate reads. When FruitsGenerator finishes it
 * calls EndSpin, which sorts each column's cubes by height into gameSymbolsObj and asks the payout
 * object for line wins. The double game clears the cubes when it starts, so its next Spin skips
 * that step.
 */
using UnityEngine;
using System.Collections;
using GamesClasses;

public class GReelsController : Singleton<GReelsController>
{
    [Header("Base Atributes")]
    public IG_Reel[] reels;

    [Header("Core values")]
    [HideInInspector]
    public bool bSpinningReels;

    [Tooltip("Symbols below this limit are moved up")]
    public Transform downSpinLimit;
    public Transform visibleSymbolsTopLimit;
    [HideInInspector]
    public int mNumberOfReals = 5;
    protected int reelsStartedNo;

    protected float stopNextReelTimer;

    /// <summary>
    /// Holds, per column, the cubes that were above the ground plane when physics was enabled. The
    /// wind and shatter coroutines both work on this grid.
    /// </summary>
    protected GameObject[][] tempVisibleElements;
    [HideInInspector]
    public int mMiniGameLineIndex;
    private int mMiniGameSymbolsCount;
    [HideInInspector]
    public int mCountForFreeSpins = 3;


    [Header("Particulary Atributes")]
    public GameObject mFruitTarghet;
    public GameObject groundColiderPlane;
    public GameObject mEdgeFromWhichFalseCubesStartSmashing;
    public const float TIME_APPLY_FORCE_TO_CUBES = .5f;
    public const float TIME_SHATER_CUBES = 2.5f;
    public const float TIME_RESET_FRUITS = 2.5f;
    public const float TIME_DISB_SNOW_STORM = 3.5f;

    [Header("Columns and Symbols")]
    protected GameObject[] mTempColumnElements = new GameObject[12];
    private GamesClasses.SymbolID[] tempSymbols = new GamesClasses.SymbolID[12];
    public GamesClasses.ReelsPayout mReelsPayout;
    public GamesClasses.WinSymbolsAnimations mWinSymbolsAnimations;
    public WindEffects windScript;
    [HideInInspector]
    public static int mNumberOfRows = 3;

    public AudioClip SoundSceneLoopClip;

    public AudioSource SoundIceCubeBreak;
    private bool SoundIceCubeBreakPlayed;
    private int bonusGameWinAmount;
    public static GameStatistics gameStatistics;
    private bool doubleGameStarted;
    private bool applyWindForceToCubes;

    public int MiniGameSymbolsCount
    {
        get
        {
            return mMiniGameSymbolsCount;
        }
    }

    public int BonusGameWinAmount
    {
        get
        {
            return bonusGameWinAmount;
        }
        set
        {
            bonusGameWinAmount = value;
        }
    }

    public override void Awake()
    {
        base.Awake();
        // Creates five row arrays, one per reel, each sized mNumberOfRows.
        tempVisibleElements = new GameObject[][]{ new GameObject[mNumberOfRows],
            new GameObject[mNumberOfRows],
            new GameObject[mNumberOfRows],
            new GameObject[mNumberOfRows],
            new GameObject[mNumberOfRows]};

        mReelsPayout.initReelsPayout(this);

        /* array init */
        for (int i = 0; i < mNumberOfReals; i++)
        {
            reels[i].reelData = new ReelData();
            // Three slots per reel. SetupReelsFinalSymbols fills them with the column's cubes from
            // top to bottom.
            reels[i].gameSymbolsObj = new GameObject[3];
        }
    }

    void Start()
    {
        mWinSymbolsAnimations.initWinSymbolsAnimations(mReelsPayout, this);
        // Gives the reels their first symbols by running the payout's result picker and writing
        // its grid onto the cubes already in place.
        FillSceneReelsWithRandomSymbols();
        gameStatistics = new GameStatistics(GameDataManager.GetTotalCredit());
    }

    void OnEnable()
    {
        // A win carried over from the bonus game is announced when this object is enabled again,
        // and the banner is hidden.
        if (bonusGameWinAmount > 0)
        {
            EventManager.TriggerEvent(EventsInGame.WinFromFeatureGameEvent);
            AdmobGame.Instance.HideGameBanner();
        }
        EventManager.StartListening(EventsInGame.MainMenuOpenedFromScene, ResetBonusGameWinAmount);
        EventManager.StartListening(EventsInGame.StartDoubleGame, StartDoubeGame);

    }

    void OnDisable()
    {
        EventManager.StopListening(EventsInGame.MainMenuOpenedFromScene, ResetBonusGameWinAmount);
        EventManager.StopListening(EventsInGame.StartDoubleGame, StartDoubeGame);

    }

    void FixedUpdate()
    {
        if (applyWindForceToCubes)
        {
            ApplyWindForceToCubes();
        }
    }

    private void ResetBonusGameWinAmount()
    {
        bonusGameWinAmount = 0;
    }

    public IEnumerator Spin()
    {
        // Results are picked before any cube spawns, because FruitsGenerator reads gameSymbolsID
        // while it places cubes.
        mReelsPayout.SetSpinResults();
        if (!doubleGameStarted)
        {
            mWinSymbolsAnimations.SendFruitsToBascket(mFruitTarghet.transform.position);
            mWinSymbolsAnimations.ClearWinSymbols();
            yield return new WaitForSeconds(.2f);
            clearCubesBeforeSpin();
            FruitsGenerator.Instance.StartSpawning();
        }
        else
        {
            // StartDoubeGame has already cleared the cubes. This branch only runs the snow storm
            // and resets the flag, so the next Spin takes the normal path.
            EnableSnowStorm();
            StartCoroutine(DisableSnowStorm());
            doubleGameStarted = false;
            yield return new WaitForSeconds(.2f);
            FruitsGenerator.Instance.StartSpawning();

        }
        stopNextReelTimer = 1.5f;
        reelsStartedNo = mNumberOfReals;
    }

    public bool DoubleGameStarted
    {
        get
        {
            return doubleGameStarted;
        }
    }

    private void StartDoubeGame()
    {
        doubleGameStarted = true;
        mWinSymbolsAnimations.SendFruitsToBascket(mFruitTarghet.transform.position);
        mWinSymbolsAnimations.ClearWinSymbols();
        // Invoke finds clearCubesBeforeSpin by name, so the method must keep that name. The 0.2
        // second delay matches the wait in Spin.
        Invoke("clearCubesBeforeSpin", .2f);

    }

    public void EndSpin()
    {
        SetupReelsFinalSymbols();
        // Both values are reset before GetWinsOnLines receives them by ref. They stay at -1 and 0
        // if the call leaves them unchanged.
        mMiniGameLineIndex = -1;
        mMiniGameSymbolsCount = 0;
        mReelsPayout.GetWinsOnLines(GameDataManager.persData.CurentBet, ref mMiniGameLineIndex, ref mMiniGameSymbolsCount);
        SoundIceCubeBreakPlayed = false;
        EventManager.TriggerEvent(EventsInGame.SpinHasEnded);

    }

    public void PlaySoundCubeBreak()
    {
        if (null != SoundIceCubeBreak && !SoundManager.MUTE)
        {
            SoundIceCubeBreak.Play();
            // Pitch is set after Play, so each call gives the playing source a random pitch
            // between 0.5 and 0.9.
            SoundIceCubeBreak.pitch = Random.Range(.5f, .9f);
            SoundIceCubeBreakPlayed = true;
        }
    }

    private void SetupReelsFinalSymbols()
    {
        for (int i = 0; i < reels.Length; i++)
        {
            int columnNuber = i;
            GameObject columnObj = reels[columnNuber].symbolsColumn;
            int columnChildNumber = columnObj.transform.childCount;
            for (int j = 0; j < columnChildNumber; j++)
            {
                mTempColumnElements[j] = columnObj.transform.GetChild(j).gameObject;
            }
            // Bubble sort by descending y. For example, heights 0.0, 0.8 and 0.4 end up as 0.8,
            // 0.4 and 0.0, so index 0 is the highest cube and matches payout row 0.
            for (int write = 0; write < columnChildNumber - 1; write++)
            {
                for (int sort = 0; sort < columnChildNumber - write - 1; sort++)
                {
                    if (mTempColumnElements[sort].transform.position.y < mTempColumnElements[sort + 1].transform.position.y)
                    {
                        GameObject temp = mTempColumnElements[sort];
                        mTempColumnElements[sort] = mTempColumnElements[sort + 1];
                        mTempColumnElements[sort + 1] = temp;
                    }
                }
            }

            // Needs at least three children in each column. Only the three highest cubes count as
            // the visible symbols.
            reels[columnNuber].gameSymbolsObj[0] = mTempColumnElements[0];
            reels[columnNuber].gameSymbolsObj[1] = mTempColumnElements[1];
            reels[columnNuber].gameSymbolsObj[2] = mTempColumnElements[2];
        }
    }

    public void setPredifinedFruitSymbols(GamesClasses.SymbolID[][] gameSymbolsIDs)
    {
        for (int i = 0; i < mNumberOfReals; i++)
        {
            GameObject columnObj = reels[i].symbolsColumn;
            for (int j = 0; j < 3; j++)
            {
                // Writes symbols in child order, not by height. gameSymbolsIDs is indexed as
                // [column][row].
                columnObj.transform.GetChild(j).gameObject.GetComponent<IceCubeScript>().AsignSimbolWinSymbol(gameSymbolsIDs[i][j]);
            }
        }
    }

    protected void FillSceneReelsWithRandomSymbols()
    {
        setPredifinedFruitSymbols(mReelsPayout.SetSpinResults());
    }

    private void clearCubesBeforeSpin()
    {
        // Timeline from this call: the wind starts now, force is applied from 0.5 seconds, visible
        // cubes shatter or are pooled at 2.5 seconds, and the storm stops at 3.5 seconds.
        EnableSnowStorm();
        EnablePhisicsForTheSimbols();
        StartCoroutine(StartApplingForceToCubes());
        StartCoroutine(DestroyVisibleFruits());
        StartCoroutine(DisableSnowStorm());
    }

    private void EnablePhisicsForTheSimbols()
    {
        for (int i = 0; i < mNumberOfReals; i++)
        {
            GameObject columnObj = reels[i].symbolsColumn;
            int columnChildNumber = columnObj.transform.childCount;
            // The slot counter restarts for each column. Slots it does not reach keep the cubes
            // stored by earlier calls.
            int nrOfdVisibleElements = 0;
            for (int j = 0; j < columnChildNumber; j++)
            {
                GameObject iceCubeObj = columnObj.transform.GetChild(j).gameObject;
                if (iceCubeObj.activeSelf)
                {
                    // Only active cubes above the ground plane are collected. They are freed from
                    // the constraints set in FruitsGenerator.Spawn so that they can tumble.
                    if (iceCubeObj.transform.position.y > groundColiderPlane.transform.position.y)
                    {
                        tempVisibleElements[i][nrOfdVisibleElements] = iceCubeObj;
                        nrOfdVisibleElements++;
                        iceCubeObj.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                    }
                }
            }
        }
    }

    IEnumerator DisableSnowStorm()
    {
        yield return new WaitForSeconds(TIME_DISB_SNOW_STORM);
        windScript.startWindEffects(false);
    }

    private void EnableSnowStorm()
    {
        windScript.startWindEffects(true);
    }

    IEnumerator StartApplingForceToCubes()
    {
        yield return new WaitForSeconds(TIME_APPLY_FORCE_TO_CUBES);
        applyWindForceToCubes = true;
    }

    private void ApplyWindForceToCubes()
    {
        for (int i = 0; i < tempVisibleElements.Length; i++)
        {
            for (int j = 0; j < tempVisibleElements[i].Length; j++)
            {
                Vector3 screenPoint = Camera.main.WorldToViewportPoint(tempVisibleElements[i][j].transform.position);
                // Force applies over a band wider than the screen, viewport x from -0.5 to 2, so
                // cubes keep being pushed as they leave the right edge.
                if (screenPoint.z > 0 && screenPoint.x > -.5 && screenPoint.x < 2 && screenPoint.y < 1 && screenPoint.y > 0)
                {
                    tempVisibleElements[i][j].GetComponent<Rigidbody>().AddForceAtPosition(new Vector3(Random.Range(10, 15), Random.Range(-2, -5), Random.Range(0, -5)), new Vector3(0, Random.Range(0.0f, 1.0f), 0), ForceMode.Force);
                }
            }
        }
    }
    IEnumerator DestroyVisibleFruits()
    {
        yield return new WaitForSeconds(TIME_SHATER_CUBES);
        // Stops FixedUpdate from pushing the cubes before they are shattered or pooled.
        applyWindForceToCubes = false;

        for (int i = 0; i < tempVisibleElements.Length; i++)
        {
            for (int j = 0; j < tempVisibleElements[j].Length; j++)
            {
                Vector3 screenPoint = Camera.main.WorldToViewportPoint(tempVisibleElements[i][j].transform.position);
                // Cubes still on screen shatter if active. The rest are returned to the object
                // pool.
                if (screenPoint.z > 0 && screenPoint.x > 0 && screenPoint.x < 1 && screenPoint.y < 1 && screenPoint.y > 0)
                {
                    if (tempVisibleElements[i][j].activeSelf)
                    {
                        tempVisibleElements[i][j].GetComponent<IceCubeScript>().StartTransformToShaters();
                    }
                }
                else
                {
                    ObjectPool.Instance.PoolObject(tempVisibleElements[i][j]);
                }
            }
        }
    }




}
