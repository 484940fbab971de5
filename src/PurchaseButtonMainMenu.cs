/*
 * Runs one in-app purchase button. mType, cast to an int, selects this button's localized title,
 * price and description from the Purchaser singleton, and it also selects which product ID a
 * release buys. Start fills the text, sets whether the button is active, then subscribes to store
 * and progress events. Those events refresh the text or deactivate the scene-unlock buttons once a
 * purchase or restore arrives. A release inside the button buys only when a network is reachable.
 * Otherwise it raises NoInternetConnection.
 */
using TMPro;
using UnityEngine;

public class PurchaseButtonMainMenu : GButton
{
    public PurchaseBtnTypes mType;
    public TextMeshPro mLocalizedTitle;
    public TextMeshPro mLocalizedPrice;
    public TextMeshPro mLocalizedDescription;

    public TextMeshPro mLocalizedTitleColoured;

    public TextMeshPro mLocalizedPriceColoured;

    public TextMeshPro mLocalizedDescriptionColoured;

    public TextMeshPro mLocalizedTitleInactive;

    public TextMeshPro mLocalizedPriceInactive;

    public TextMeshPro mLocalizedDescriptionInactive;

    /// <summary>
    /// This is true only for carrier data or local network reachability, so NotReachable counts as
    /// offline. Assignments to it are discarded.
    /// </summary>
    private static bool Connected
    {
        get
        {
            return (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork
                || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork);
        }
        set { }
    }

    public override void Start()
    {
        base.Start();
        // SetCurrentState may call SetProductDetails again, for an unlocked scene button, and then
        // deactivates it.
        SetProductDetails();
        SetCurrentState();
        //Subscribe to events 
        EventManager.StartListening(EventsInGame.InAppPurchasePanelOpened, SetProductDetails);
        // Refreshes the text both when the panel opens and when Purchaser reports it is
        // initialized, so the prices shown follow the latest store data.
        EventManager.StartListening(EventsInGame.InAppPurchaseInitialized, SetProductDetails);
        EventManager.StartListening(EventsInGame.InAppScene2Purchased, InAppScene2Purchased);
        EventManager.StartListening(EventsInGame.InAppScene3Purchased, InAppScene3Purchased);
        // Restore events reuse the purchase handlers, so a restored scene leaves the button in the
        // same state as a fresh purchase.
        EventManager.StartListening(EventsInGame.InAppScene2Restored, InAppScene2Purchased);
        EventManager.StartListening(EventsInGame.InAppScene3Restored, InAppScene3Purchased);
        EventManager.StartListening(EventsInGame.PromoteToNextScene, SetCurrentState);
    }

    /// <summary>
    /// Mirrors the subscriptions in Start one for one, using the same handler for each event.
    /// </summary>
    void OnDestroy()
    {
        EventManager.StopListening(EventsInGame.InAppPurchasePanelOpened, SetProductDetails);
        EventManager.StopListening(EventsInGame.InAppPurchaseInitialized, SetProductDetails);
        EventManager.StopListening(EventsInGame.InAppScene2Purchased, InAppScene2Purchased);
        EventManager.StopListening(EventsInGame.InAppScene3Purchased, InAppScene3Purchased);
        EventManager.StopListening(EventsInGame.InAppScene2Restored, InAppScene2Purchased);
        EventManager.StopListening(EventsInGame.InAppScene3Restored, InAppScene3Purchased);
        EventManager.StopListening(EventsInGame.PromoteToNextScene, SetCurrentState);
    }

    /// <summary>
    /// Each array is indexed by (int)mType, so the enum order must line up with the order of
    /// Purchaser's arrays. The coloured and inactive labels copy the main labels' text. Labels that
    /// are optional are null-checked.
    /// </summary>
    public void SetProductDetails()
    {
        mLocalizedTitle.text = Singleton<Purchaser>.Instance.KProductIDLocalTitles[(int)mType];
        mLocalizedTitleColoured.text = mLocalizedTitle.text;
        if (mLocalizedTitleInactive != null)
        {
            mLocalizedTitleInactive.text = mLocalizedTitle.text;
        }
        mLocalizedPrice.text = Singleton<Purchaser>.Instance.KProductIDLocalPrices[(int)mType];
        mLocalizedPriceColoured.text = mLocalizedPrice.text;
        if (mLocalizedPriceInactive != null)
        {
            mLocalizedPriceInactive.text = mLocalizedPrice.text;
        }
        if (mLocalizedDescription != null)
        {
            mLocalizedDescription.text = Singleton<Purchaser>.Instance.KProductIDLocalDescriptions[(int)mType];
        }
        if (mLocalizedDescriptionColoured != null)
        {
            mLocalizedDescriptionColoured.text = mLocalizedDescription.text;
        }
        if (mLocalizedDescriptionInactive != null)
        {
            mLocalizedDescriptionInactive.text = mLocalizedDescription.text;
        }
    }

    public override void OnEventReleased(bool pointerInsideButtonArea)
    {
        base.OnEventReleased(pointerInsideButtonArea);
        if (pointerInsideButtonArea)
        {
            if (Connected)
            {

                // purchaseCrdBtn, purchase2Btn and purchase3Btn buy consumable IDs 0, 1 and 2.
                // purchase4Btn and purchase5Btn buy non-consumable IDs 0 and 1. Any other type
                // does nothing.
                if (mType == PurchaseBtnTypes.purchaseCrdBtn)
                {
                   Singleton<Purchaser>.Instance.BuyProductID(Singleton<Purchaser>.Instance.KProductIDConsumable[0]);
                }
                if (mType == PurchaseBtnTypes.purchase2Btn)
                {
                   Singleton<Purchaser>.Instance.BuyProductID(Singleton<Purchaser>.Instance.KProductIDConsumable[1]);
                }
                if (mType == PurchaseBtnTypes.purchase3Btn)
                {
                   Singleton<Purchaser>.Instance.BuyProductID(Singleton<Purchaser>.Instance.KProductIDConsumable[2]);
                }
                if (mType == PurchaseBtnTypes.purchase4Btn)
                {
                   Singleton<Purchaser>.Instance.BuyProductID(Singleton<Purchaser>.Instance.KProductIDNonConsumable[0]);
                }
                if (mType == PurchaseBtnTypes.purchase5Btn)
                {
                   Singleton<Purchaser>.Instance.BuyProductID(Singleton<Purchaser>.Instance.KProductIDNonConsumable[1]);
                }
            }
            else
                 EventManager.TriggerEvent(EventsInGame.NoInternetConnection); 
        }
    }



    /// <summary>
    /// Only the purchase4Btn button reacts here. That pairs it with scene 2, just as purchase5Btn
    /// is paired with scene 3 below.
    /// </summary>
    void InAppScene2Purchased()
    {
        if (mType == PurchaseBtnTypes.purchase4Btn)
        {
            SetButtonActive(false);
            SetProductDetails();
        }
    }

    void InAppScene3Purchased()
    {
        if (mType == PurchaseBtnTypes.purchase5Btn)
        {
            SetButtonActive(false);
            SetProductDetails();
        }
    }
    /// <summary>
    /// A scene-unlock button stays active while its scene is locked. Once the scene is unlocked,
    /// its text is refreshed and it is deactivated. This runs at Start and on PromoteToNextScene,
    /// so unlocking a scene through play also retires the button. Other types are not touched.
    /// </summary>
    void SetCurrentState()
    {
        if (mType == PurchaseBtnTypes.purchase4Btn)
        {
            if (GameDataManager.persData.LockedScene2 == true)
            {
                SetButtonActive(true);
            }
            else if (GameDataManager.persData.LockedScene2 == false)
            {
                SetProductDetails();
                SetButtonActive(false);
            }
        }
        if (mType == PurchaseBtnTypes.purchase5Btn)
        {
            if (GameDataManager.persData.LockedScene3 == true)
            {
                SetButtonActive(true);
            }
            else if (GameDataManager.persData.LockedScene3 == false)
            {
                SetProductDetails();
                SetButtonActive(false);
            }
        }
    }
}
