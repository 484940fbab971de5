using UnityEngine;

using System;
using UnityEngine.Purchasing;

#pragma warning disable 0109


/// <summary>
/// Drives Unity IAP and keeps five per-product slots. Indexes 0–2 are the consumables (coins,
/// bombs, hearts) and 3–4 are the scene unlocks, in the order the products are added in
/// InitializePurchasing.
/// </summary>
public class Purchaser : Singleton<Purchaser>, IStoreListener
{
    /// <summary>
    /// Static, so an initialized store outlives this object; Start skips re-initializing while it
    /// is set.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.


    [HideInInspector]private string[] kProductIDConsumable = { "com.brirobex.fruityparadise.1000_coins", "com.brirobex.fruityparadise.bombs", "com.brirobex.fruityparadise.hearts" };    
    [HideInInspector]private string[] kProductIDNonConsumable = { "com.brirobex.fruityparadise.unlock_scene1", "com.brirobex.fruityparadise.unlock_scene2" };
    
    [HideInInspector] private string[] kProductIDLocalTitles = { "Coins", "Bombs", "Hearts", "Unlock", "Unlock" };

    [HideInInspector] private string[] kProductIDLocalPrices = { "0.99", "0.99", "0.99", "0.99", "2.99" };
    [HideInInspector] private string[] kProductIDLocalDescriptions = { "1000 coins!", "5 bombs!", "5 hearts!", "Unlock \nVacation House", "Unlock Under\nWater World" };

    /// <summary>
    /// Index into kProductIDConsumable or kProductIDNonConsumable of the product being processed,
    /// or -1 when there is none. It is set as a side effect of isConsumableProduct and
    /// isNonConsumableProduct.
    /// </summary>
    private int kCurrentProductPurchased = -1;
    private int[] kNumberOfItemesPurchased = new int[5];
    /// <summary>
    /// Non-empty only between BuyProductID starting a purchase and its outcome. ProcessPurchase
    /// reads an empty value as a restored purchase.
    /// </summary>
    private string lastProductIdBought = string.Empty;

    public string[] KProductIDConsumable
    {
        get
        {
            return kProductIDConsumable;
        }
    }
    public string[] KProductIDNonConsumable
    {
        get
        {
            return kProductIDNonConsumable;
        }
    }


    public string[] KProductIDLocalTitles
    {
        get
        {
            return kProductIDLocalTitles;
        }
    }
    public string[] KProductIDLocalPrices
    {
        get
        {
            return kProductIDLocalPrices;
        }
    }

    public string[] KProductIDLocalDescriptions
    {
        get
        {
            return kProductIDLocalDescriptions;
        }
    }



    void Start()
    {
        for (int i = 0; i < KProductIDLocalPrices.Length; i++)
        {
            // Saved prices replace the defaults until store metadata arrives.
            // persData.InAppPurchaseProductPrices must hold at least five entries.
            kProductIDLocalPrices[i] = GameDataManager.persData.InAppPurchaseProductPrices[i];
        }

        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }


    public void InitializePurchasing()
    {
        
        if (IsInitialized())
        {
            // ... we are already initialized and ready to make purchases.
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        
        // Add additional products
        for (int i = 0; i < kProductIDConsumable.Length; i++)
        {
            builder.AddProduct(kProductIDConsumable[i], ProductType.Consumable);
        }

        for (int i = 0; i < kProductIDNonConsumable.Length; i++)
        {
            builder.AddProduct(kProductIDNonConsumable[i], ProductType.NonConsumable);
        }        

        UnityPurchasing.Initialize(this, builder);
    }

    public void GetProductMetadata()
    {
        int i = 0;

        // Slot i follows the order of products.all, so the local arrays line up only while that
        // order matches the order the products were added.
        foreach (var product in m_StoreController.products.all)
        {
            kProductIDLocalPrices[i] = product.metadata.localizedPriceString;
            kProductIDLocalDescriptions[i] = product.metadata.localizedDescription;

            // The item count is the first space-separated word of the description, so "1000
            // coins!" gives 1000 and "5 bombs!" gives 5. When that word is not a number, as in
            // "Unlock", TryParse writes 0.
            string[] items = kProductIDLocalDescriptions[i].Split(' ');

            if (Int32.TryParse(items[0], out kNumberOfItemesPurchased[i]))
            {
                kNumberOfItemesPurchased[i] = Int32.Parse(items[0]);
            }

            i++;
        }

        // Fired after the localized prices are in place, so listeners can show them.
        EventManager.TriggerEvent(EventsInGame.InAppPurchaseInitialized);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);

                // Cleared again in ProcessPurchase and in OnPurchaseFailed.
                lastProductIdBought = productId;
            }
                // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
            // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }



    //
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

        GetProductMetadata();
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        
        // A consumable product has been purchased by this user.
        if (isConsumableProduct(args.purchasedProduct.definition.id))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            // isConsumableProduct in the condition above set kCurrentProductPurchased: 0 is coins,
            // 1 is bombs, 2 is hearts.
            if (kCurrentProductPurchased == 0)
            {
                // Coins are credited through StatisticsManager rather than persData.
                StatisticsManager.addWonAmount(kNumberOfItemesPurchased[0]);

                Singleton<ModalAlert>.Instance.ShowModalMessage("Thank you for purchasing\n" + kNumberOfItemesPurchased[0] + " COINS!", "Purchase Successful",
                kNumberOfItemesPurchased[0], 0, 0);
            }
            else if (kCurrentProductPurchased == 1)
            {
                GameDataManager.persData.NrOfBomsbs += kNumberOfItemesPurchased[1];

                EventManager.TriggerEvent(EventsInGame.InAppBombsPurchased);
            }
            else if (kCurrentProductPurchased == 2)
            {
                GameDataManager.persData.NrOfFirstAids += kNumberOfItemesPurchased[2];
                EventManager.TriggerEvent(EventsInGame.InAppHeartsPurchased);
            }

            // Reset so a later callback cannot reuse this index.
            kCurrentProductPurchased = -1;
        }
        else if (isNonConsumableProduct(args.purchasedProduct.definition.id))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // The non-consumable item has been successfully purchased, grant the player the ability to play the current level
            
            //if lock exists
            if (kCurrentProductPurchased == 0 && GameDataManager.persData.LockedScene2)
            {
                // An empty lastProductIdBought means this callback did not follow BuyProductID, so
                // it is reported as a restore.
                if (lastProductIdBought != string.Empty)
                {
                    EventManager.TriggerEvent(EventsInGame.InAppScene2Purchased);
                }
                else
                {
                    EventManager.TriggerEvent(EventsInGame.InAppScene2Restored);
                }
                
            }
            else if (kCurrentProductPurchased == 1 && GameDataManager.persData.LockedScene3)
            {
                if (lastProductIdBought != string.Empty)
                {
                    EventManager.TriggerEvent(EventsInGame.InAppScene3Purchased);
                }
                else
                {
                    EventManager.TriggerEvent(EventsInGame.InAppScene3Restored);
                }
            }

            kCurrentProductPurchased = -1;
        }
            // Or ... an unknown product has been purchased by this user.
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        // The purchase is over, so a later restore is not taken for it.
        lastProductIdBought = string.Empty;
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;

    }

    /// <summary>
    /// Besides answering, this stores the matching index in kCurrentProductPurchased, which
    /// ProcessPurchase depends on. The comparison is ordinal, so case must match exactly.
    /// </summary>
    public bool isConsumableProduct(string productId)
    {
        bool isConsumable = false;

        for (int i = 0; i < kProductIDConsumable.Length; i++)
        {
            if (string.Equals(kProductIDConsumable[i], productId, StringComparison.Ordinal))
            {
                kCurrentProductPurchased = i;
                isConsumable = true;
                break;
            }
        }

        return isConsumable;
    }

    /// <summary>
    /// Same side effect as isConsumableProduct, with the index into kProductIDNonConsumable.
    /// </summary>
    public bool isNonConsumableProduct(string productId)
    {
        bool isNonConsumable = false;

        for (int i = 0; i < kProductIDNonConsumable.Length; i++)
        {
            if (string.Equals(kProductIDNonConsumable[i], productId, StringComparison.Ordinal))
            {
                kCurrentProductPurchased = i;
                isNonConsumable = true;
                break;
            }
        }

        return isNonConsumable;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        // With the marker cleared, the next ProcessPurchase counts as a restore unless
        // BuyProductID runs again.
        lastProductIdBought = string.Empty;
    }

    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });


        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }

    }

    public string getCoinsPrices()
    {
        // Slot 0 is the coins product. It holds the saved price until store metadata replaces it
        // with the localized string.
        return kProductIDLocalPrices[0];
    }


    public int getCoinsBought()
    {
        // Zero until GetProductMetadata has parsed the coins description.
        return kNumberOfItemesPurchased[0];
    }
}
