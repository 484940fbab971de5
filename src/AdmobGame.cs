/*
 * Creates, shows and hides one AdMob banner for the game scene in response to game events. Awake
 * subscribes the show and hide handlers to EventManager, and OnDestroy removes the same pairs and
 * destroys the banner. Start measures a span on screen next to the fruit spawning corner and
 * converts it to density-independent pixels, and that value sizes the banner. The banner is
 * created lazily: the first show request builds and loads it, and later events only call Show or
 * Hide on that one instance.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobGame : Singleton<AdmobGame>
{
    private Camera cam;
    private Vector3 topRightScreenSpace;
    private Vector3 topLeftScreenSpace;
    /// <summary>
    /// Set in Start from the measured screen span. RequestGameBanner reads it as the banner width.
    /// </summary>
    private int adWidthDp;
    //Game Scene Banner
    BannerView bannerViewGame;


    public override void Awake()
    {
        base.Awake();
        // Looked up by tag. If no object is tagged PerspectiveCamera, or that object has no
        // Camera, this line throws.
        cam = GameObject.FindWithTag("PerspectiveCamera").GetComponent<Camera>();
        EventManager.StartListening(EventsInGame.MainMenuOpenedFromScene, HideGameBanner);
        EventManager.StartListening(EventsInGame.SpinHasStarted, HideGameBannerAfterSpin);
        EventManager.StartListening(EventsInGame.WinFromFeatureGameEvent, HideGameBanner);
        EventManager.StartListening(EventsInGame.PromoteToNextScene, HideGameBanner);
        EventManager.StartListening(EventsInGame.BonusGameFastLoadingFinished, ShowBonusGameBanner);
        EventManager.StartListening(EventsInGame.SceneFastLoadingFinished, ShowGameBanner);
        EventManager.StartListening(EventsInGame.StartSpinWheelOfFortune, ShowGameBanner);
        EventManager.StartListening(EventsInGame.DoubleGameEndedYouWon, HideGameBanner);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        EventManager.StopListening(EventsInGame.MainMenuOpenedFromScene, HideGameBanner);
        EventManager.StopListening(EventsInGame.SpinHasStarted, HideGameBannerAfterSpin);
        EventManager.StopListening(EventsInGame.WinFromFeatureGameEvent, HideGameBanner);
        EventManager.StopListening(EventsInGame.PromoteToNextScene, HideGameBanner);
        EventManager.StopListening(EventsInGame.BonusGameFastLoadingFinished, ShowBonusGameBanner);
        EventManager.StopListening(EventsInGame.SceneFastLoadingFinished, ShowGameBanner);
        EventManager.StopListening(EventsInGame.StartSpinWheelOfFortune, ShowGameBanner);
        EventManager.StopListening(EventsInGame.DoubleGameEndedYouWon, HideGameBanner);
        // The native banner outlives this object unless it is destroyed with it.
        if (bannerViewGame != null)
        {
            bannerViewGame.Destroy();
        }
    }

    void Start()
    {
        // Awake normally sets cam, so it is looked up again only if it is still null here.
        if (cam == null)
        {
            cam = GameObject.FindWithTag("PerspectiveCamera").GetComponent<Camera>();
        }
        float cmOnYScale = 2;
        // Moves this object 0.2 world units left of the spawning corner. Start therefore needs
        // FruitsGenerator's instance and its corner to be set already.
        float posX = FruitsGenerator.Instance.mSpawningCorner.transform.position.x - .2f;
        gameObject.transform.position = new Vector3(posX, gameObject.transform.position.y, 0);
        topLeftScreenSpace = cam.WorldToScreenPoint(gameObject.transform.position);
        // The right edge is 2 world units further along x. The offset also adds the object's own
        // y, so only the x difference is used below.
        topRightScreenSpace = cam.WorldToScreenPoint(gameObject.transform.position + new Vector3(cmOnYScale, gameObject.transform.position.y, 0));
        float width = topRightScreenSpace.x - topLeftScreenSpace.x;
        // Pixels are converted to dp against a 160 dpi baseline. For example, a 400 pixel span on
        // a 320 dpi screen gives 200 dp.
        adWidthDp = (int)(width * 160 / Screen.dpi);
    }

    public void RequestGameBanner()
    {
        string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";

        // The banner is adWidthDp wide and 40 dp high, and it is anchored to the top of the
        // screen.
        AdSize adSize = new AdSize(adWidthDp, 40);
        bannerViewGame = new BannerView(adUnitId, adSize, AdPosition.Top);

        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")  // Simulator.
            .AddTestDevice("YOUR_TEST_DEVICE_ID_1")
            .Build();

        AdRequest requestGame = new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")  // Simulator.
            .AddTestDevice("YOUR_TEST_DEVICE_ID_2")
            .AddTestDevice("YOUR_TEST_DEVICE_ID_3")
            .Build();

        bannerViewGame.OnAdLoaded += HandleOnAdLoaded;
        bannerViewGame.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        // Loading starts here. Only later calls to ShowGameBanner or ShowBonusGameBanner reach
        // Show on this instance.
        bannerViewGame.LoadAd(request);
    }

    public void ShowGameBanner()
    {
        if (bannerViewGame != null)
        {
            bannerViewGame.Show();
        }
        else
        {
            RequestGameBanner();
        }
    }

    /// <summary>
    /// Before the bonus tutorial has been shown, no banner is created, and an existing one is
    /// hidden.
    /// </summary>
    public void ShowBonusGameBanner()
    {
        if (GameDataManager.Instance.HasBonusSceneTutorialBeenShown())
        {
            if (bannerViewGame != null)
            {
                bannerViewGame.Show();
            }
            else
            {
                RequestGameBanner();
            }
        }
        else if (bannerViewGame != null)
        {
            bannerViewGame.Hide();
        }
    }

    public void HideGameBanner()
    {
        if (bannerViewGame != null)
        {
            bannerViewGame.Hide();
        }
    }

    public void HideGameBannerAfterSpin()
    {
        // Invoke finds the method by name, so renaming HideGameBanner would silently stop this
        // hide, which runs 3 seconds later.
        Invoke("HideGameBanner", 3f);
    }

    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
        print("RequestGameBanner OnAdLoaded event received.");
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("RequestGameBanner  Failed to load: " + args.Message);
    }


}
