/*
 * Sets up Unity In-App Purchasing with fifteen consumable products and applies the reward for each
 * completed purchase. Start calls InitializePurchasing, which registers every product ID and
 * starts asynchronous initialization. OnInitialized then stores the controller and extension
 * provider in static fields that all instances share. UI handlers such as BuyCoins1 pass a general
 * product ID to BuyProductID, which starts a purchase only once both static references are set.
 * The store answers through ProcessPurchase, which matches the ID and writes PlayerPrefs flags or
 * calls MissionManager and UIManager, or through OnPurchaseFailed, which only logs.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public partial class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so every Purchaser instance shares it. It stays null until OnInitialized assigns it,
    /// and Start uses that null to decide whether to initialize.
    /// </summary>
    private static IStoreController m_StoreController;
    /// <summary>
    /// Assigned together with m_StoreController in OnInitialized; IsInitialized reports true only
    /// when both are non-null.
    /// </summary>
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// General product IDs, filled by the static constructor. BuyProductID looks products up by
    /// these and ProcessPurchase compares against them ordinally, so each must match the ID
    /// registered in InitializePurchasing exactly. The numbering runs opposite to the pack names:
    /// kProductIDCoins1Consumable holds "coinspack6" and kProductIDCoins6Consumable holds
    /// "coinspack1".
    /// </summary>
    public static string kProductIDCoins1Consumable;
    public static string kProductIDCoins2Consumable;
    public static string kProductIDCoins3Consumable;
    public static string kProductIDCoins4Consumable;
    public static string kProductIDCoins5Consumable;
    public static string kProductIDCoins6Consumable;
    public static string kProductIDCoins7Consumable;
    public static string kProductIDCoins8Consumable;
    public static string kProductIDCoins9Consumable;
    public static string kProductIDCoins10Consumable;
    public static string kProductIDCoins11Consumable;
    public static string kProductIDCoins12Consumable;
    public static string kProductIDCoins13Consumable;
    public static string kProductIDCoins14Consumable;
    public static string kProductIDCoins15Consumable;

    /// <summary>
    /// Store-specific IDs, registered for the Google Play store only. The static constructor gives
    /// each the same string as the matching general ID, so on that store both identifiers coincide.
    /// </summary>
    public static string kProductNameCoins1Consumable;
    public static string kProductNameCoins2Consumable;
    public static string kProductNameCoins3Consumable;
    public static string kProductNameCoins4Consumable;
    public static string kProductNameCoins5Consumable;
    public static string kProductNameCoins6Consumable;
    public static string kProductNameCoins7Consumable;
    public static string kProductNameCoins8Consumable;
    public static string kProductNameCoins9Consumable;
    public static string kProductNameCoins10Consumable;
    public static string kProductNameCoins11Consumable;
    public static string kProductNameCoins12Consumable;
    public static string kProductNameCoins13Consumable;
    public static string kProductNameCoins14Consumable;
    public static string kProductNameCoins15Consumable;

    /// <summary>
    /// Initialization is attempted only while the shared controller is still null, so a later
    /// Purchaser instance reuses a controller that an earlier one obtained.
    /// </summary>
    void Start()
    {
        if (m_StoreController == null)
        {
            try
            {
                InitializePurchasing();
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);


            }
        }
    }

    /// <summary>
    /// Registers every product and hands the configuration to UnityPurchasing.Initialize, which
    /// returns before the store answers. Success arrives later in OnInitialized and failure in
    /// OnInitializeFailed, so IsInitialized stays false until that callback runs. A second call
    /// made while the answer is still pending passes the check below and starts another
    /// initialization.
    /// </summary>
    public void InitializePurchasing()
    {
        try
        {
            // If Purchasing has already been set up, do not continue.
            if (IsInitialized())
            {
                // Returns without building anything, so a repeat call after a successful
                // initialization does nothing.
                return;
            }

            // Create a builder, first passing in a suite of Unity provided stores.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Add a product to sell / restore by way of its identifier, associating the general identifier
            // with its store-specific identifiers.
            builder.AddProduct(kProductIDCoins1Consumable,ProductType.Consumable, new IDs { { kProductNameCoins1Consumable, GooglePlay.Name } });

            builder.AddProduct(kProductIDCoins2Consumable,ProductType.Consumable, new IDs { { kProductNameCoins2Consumable, GooglePlay.Name } });

            builder.AddProduct(kProductIDCoins3Consumable,ProductType.Consumable, new IDs { { kProductNameCoins3Consumable, GooglePlay.Name } });

            builder.AddProduct(kProductIDCoins4Consumable,ProductType.Consumable, new IDs { { kProductNameCoins4Consumable, GooglePlay.Name } });
            builder.AddProduct(kProductIDCoins5Consumable,ProductType.Consumable, new IDs { { kProductNameCoins5Consumable, GooglePlay.Name } });
            builder.AddProduct(kProductIDCoins6Consumable,ProductType.Consumable, new IDs { { kProductNameCoins6Consumable, GooglePlay.Name } });
            builder.AddProduct(kProductIDCoins7Consumable,ProductType.Consumable, new IDs { { kProductNameCoins7Consumable, GooglePlay.Name } });
            builder.AddProduct(kProductIDCoins8Consumable,ProductType.Consumable, new IDs { { kProductNameCoins8Consumable, GooglePlay.Name } });
            builder.AddProduct(kProductIDCoins9Consumable,ProductType.Consumable, new IDs { { kProductNameCoins9Consumable, GooglePlay.Name } });
            builder.AddProduct(kProductIDCoins10Consumable,ProductType.Consumable, new IDs { { kProductNameCoins10Consumable, GooglePlay.Name } });
            builder.AddProduct(kProductIDCoins11Consumable,ProductType.Consumable, new IDs { { kProductNameCoins11Consumable, GooglePlay.Name } });
            builder.AddProduct(kProductIDCoins12Consumable,ProductType.Consumable, new IDs { { kProductNameCoins12Consumable, GooglePlay.Name } });
            builder.AddProduct(kProductIDCoins13Consumable,ProductType.Consumable, new IDs { { kProductNameCoins13Consumable, GooglePlay.Name } });
            builder.AddProduct(kProductIDCoins14Consumable,ProductType.Consumable, new IDs { { kProductNameCoins14Consumable, GooglePlay.Name } });
            // All fifteen products are declared Consumable, including the ad-removal and unlock
            // items. Each can therefore be bought again, and every purchase reaches
            // ProcessPurchase, which writes the same flags each time.
            builder.AddProduct(kProductIDCoins15Consumable,ProductType.Consumable, new IDs { { kProductNameCoins15Consumable, GooglePlay.Name } });

            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration
            // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.

            UnityPurchasing.Initialize(this, builder);
        }

        catch (System.Exception b)
        {
            // Any exception thrown while building the configuration or starting initialization is
            // logged by message only. The static references stay null, so BuyProductID reports
            // that purchasing is not initialized.
            Debug.Log(b.Message);

        }

    }

    /// <summary>
    /// True only after a successful OnInitialized; BuyProductID and RestorePurchases refuse to act
    /// while it is false.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return (m_StoreController != null && m_StoreExtensionProvider != null);
    }

    public void BuyConsumable()
    {
    }

    public void BuyNonConsumable()
    {
    }

    public void BuySubscription()
    {
    }

    public void RemoveAds()
    {
    }

    /// <summary>
    /// Each BuyCoinsN handler forwards its own general ID. For example, BuyCoins1 passes
    /// "coinspack6", whose purchase later reaches the first branch of ProcessPurchase and passes
    /// 250000 to UpdateCurrency.
    /// </summary>
    public void BuyCoins1()
    {
        BuyProductID(kProductIDCoins1Consumable);
    }
    public void BuyCoins2()
    {
        BuyProductID(kProductIDCoins2Consumable);
    }

    public void BuyCoins3()
    {
        BuyProductID(kProductIDCoins3Consumable);
    }

    public void BuyCoins4()
    {
        BuyProductID(kProductIDCoins4Consumable);
    }

    public void BuyCoins5()
    {
        BuyProductID(kProductIDCoins5Consumable);
    }

    public void BuyCoins6()
    {
        BuyProductID(kProductIDCoins6Consumable);
    }

    public void BuyCoins7()
    {
        BuyProductID(kProductIDCoins7Consumable);
    }

    public void BuyCoins8()
    {
        BuyProductID(kProductIDCoins8Consumable);
    }

    public void BuyCoins9()
    {
        BuyProductID(kProductIDCoins9Consumable);
    }

    public void BuyCoins10()
    {
        BuyProductID(kProductIDCoins10Consumable);
    }
    public void BuyCoins11()
    {
        BuyProductID(kProductIDCoins11Consumable);
    }

    public void BuyCoins12()
    {
        BuyProductID(kProductIDCoins12Consumable);
    }

    public void BuyCoins13()
    {
        BuyProductID(kProductIDCoins13Consumable);
    }

    public void BuyCoins14()
    {
        BuyProductID(kProductIDCoins14Consumable);
    }

    public void BuyCoins15()
    {
        BuyProductID(kProductIDCoins15Consumable);
    }

    /// <summary>
    /// Starts a purchase for a general product ID. The call only begins the store flow; the result
    /// comes back asynchronously through ProcessPurchase or OnPurchaseFailed, so nothing is granted
    /// here. Every failure ends in a log line and a return, without notifying the caller or the UI:
    /// not initialized, unknown or unavailable product, or a thrown exception.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        try
        {

            // This check must come before the lookup, because m_StoreController is null until
            // OnInitialized has run.
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    // definition.id is the general ID, which here equals productId because the
                    // lookup used that ID.
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(product);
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
        catch (System.Exception ex)
        {
            // Catches anything thrown by the lookup or by InitiatePurchase; only the message is
            // logged.
            Debug.Log(ex.Message);
        }

    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            // Restoring needs the extension provider, which only OnInitialized sets.
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    // --- IStoreListener

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// Only logs the reason. The static references stay null, so IsInitialized stays false and the
    /// next Purchaser whose Start runs will call InitializePurchasing again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Called by Unity Purchasing for each purchase the store reports as successful. The purchased
    /// product's general ID is compared against the fifteen ID fields in order, and the first match
    /// applies its reward. Because the fields hold distinct strings, at most one branch runs.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {


        // A product has been purchased by this user.
        try
        {


            // Ordinal comparison, so an ID that differs in case or culture-specific form falls
            // through to the unrecognized branch.
            if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins1Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                // coinspack6, the first ID, passes the largest amount. The amounts step down to
                // 10000 for coinspack1 in the sixth branch.
                MissionManager.instance.UpdateCurrency(250000);
                // Each currency branch updates currency before calling IAPSuccessState. If
                // UpdateCurrency throws, the success state is not shown, yet the purchase is still
                // completed below.
                UIManager.Instance.IAPSuccessState(true);
            }

            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins2Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                MissionManager.instance.UpdateCurrency(80000);
                UIManager.Instance.IAPSuccessState(true);



            }

            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins3Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                MissionManager.instance.UpdateCurrency(65000);
                UIManager.Instance.IAPSuccessState(true);


            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins4Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                MissionManager.instance.UpdateCurrency(40000);
                UIManager.Instance.IAPSuccessState(true);


            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins5Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                MissionManager.instance.UpdateCurrency(25000);
                 UIManager.Instance.IAPSuccessState(true);


            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins6Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                MissionManager.instance.UpdateCurrency(10000);
                UIManager.Instance.IAPSuccessState(true);


            }


            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins7Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                // The ad-removal purchase sets only the RemoveAds flag. IAPBuyCheck runs after the
                // write, so anything it reads from PlayerPrefs already sees the value 1.
                PlayerPrefs.SetInt("RemoveAds", 1);
                MissionManager.instance.IAPBuyCheck();
                UIManager.Instance.IAPSuccessState(true);


            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins8Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                // unlock_game sets six flags at once. They cover the flags set individually by
                // remove_ads, rewards_2x, unlock_vehicles and unlock_levels, plus FullUnlock and
                // UnlockSpacial.
                PlayerPrefs.SetInt("RemoveAds", 1);
                PlayerPrefs.SetInt("FullUnlock", 1);
                PlayerPrefs.SetInt("2xReward", 1);
                PlayerPrefs.SetInt("UnlockSpacial", 1);
                PlayerPrefs.SetInt("UnlockAllBus", 1);
                PlayerPrefs.SetInt("UnlockAllLevel", 1);
                MissionManager.instance.IAPBuyCheck();
                UIManager.Instance.IAPSuccessState(true);


            }

            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins9Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                PlayerPrefs.SetInt("2xReward", 1);
                MissionManager.instance.IAPBuyCheck();
                UIManager.Instance.IAPSuccessState(true);


            }

            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins10Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                // special_rewards combines several grants: a vehicle (BuyBus3 and Bus6, the same
                // keys buy_tanker3 sets), RemoveAds, UnlockSpacial and a currency update of 5000.
                PlayerPrefs.SetInt("UnlockSpacial", 1);
                PlayerPrefs.SetInt("BuyBus3", 1);
                PlayerPrefs.SetInt("Bus6", 1);
                PlayerPrefs.SetInt("RemoveAds", 1);
                MissionManager.instance.IAPBuyCheck();
                MissionManager.instance.UpdateCurrency(5000);
                // Unlike every other branch, this one closes the special-offer prompt and calls
                // SpacialOfferState instead of IAPSuccessState.
                MissionManager.instance.RTCount.SpacialOfferPrompt(false);
                UIManager.Instance.SpacialOfferState(true);


            }

            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins11Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                PlayerPrefs.SetInt("UnlockAllBus", 1);
               MissionManager.instance.IAPBuyCheck();
               UIManager.Instance.IAPSuccessState(true);


            }

            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins12Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                PlayerPrefs.SetInt("UnlockAllLevel", 1);
                MissionManager.instance.IAPBuyCheck();
                UIManager.Instance.IAPSuccessState(true);


            }

            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins13Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                // Each buy_tanker product writes a BuyBusN and a BusN key as a pair: buy_tanker1
                // sets BuyBus1 and Bus4, buy_tanker2 sets BuyBus2 and Bus5, and buy_tanker3 sets
                // BuyBus3 and Bus6.
                PlayerPrefs.SetInt("BuyBus1", 1);
                PlayerPrefs.SetInt("Bus4", 1);
                MissionManager.instance.IAPBuyCheck();
                 UIManager.Instance.IAPSuccessState(true);

            }


            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins14Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                PlayerPrefs.SetInt("BuyBus2", 1);
                PlayerPrefs.SetInt("Bus5", 1);
                MissionManager.instance.IAPBuyCheck();
                UIManager.Instance.IAPSuccessState(true);


            }


            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins15Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                PlayerPrefs.SetInt("BuyBus3", 1);
                PlayerPrefs.SetInt("Bus6", 1);
                MissionManager.instance.IAPBuyCheck();
                UIManager.Instance.IAPSuccessState(true);


            }





            else
            {
                // A product ID that matches none of the fields is only logged, and no reward is
                // applied.
                Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));

            }

        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }

        // Complete is returned on every path, including an unrecognized ID and a caught exception.
        // This tells Unity Purchasing the transaction is finished, so it is not handed to
        // ProcessPurchase again.
        return PurchaseProcessingResult.Complete;
    }



    /// <summary>
    /// Only logs the store-specific ID, which here equals the general ID, and the failure reason;
    /// no state or UI is changed.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));




    }

    /// <summary>
    /// A static constructor runs before the first use of any static member or instance of
    /// Purchaser, so all thirty ID fields are filled before Start or any BuyCoins handler reads
    /// them.
    /// </summary>
    static Purchaser()
    {
        kProductIDCoins1Consumable = "coinspack6";
        kProductIDCoins2Consumable = "coinspack5";
        kProductIDCoins3Consumable = "coinspack4";
        kProductIDCoins4Consumable = "coinspack3";
        kProductIDCoins5Consumable = "coinspack2";
        kProductIDCoins6Consumable = "coinspack1";
        kProductIDCoins7Consumable = "remove_ads";
        kProductIDCoins8Consumable = "unlock_game";
        kProductIDCoins9Consumable = "rewards_2x";
        kProductIDCoins10Consumable = "special_rewards";
        kProductIDCoins11Consumable = "unlock_vehicles";
        kProductIDCoins12Consumable = "unlock_levels";
        kProductIDCoins13Consumable = "buy_tanker1";
        kProductIDCoins14Consumable = "buy_tanker2";
        kProductIDCoins15Consumable = "buy_tanker3";
        kProductNameCoins1Consumable = "coinspack6";
        kProductNameCoins2Consumable = "coinspack5";
        kProductNameCoins3Consumable = "coinspack4";
        kProductNameCoins4Consumable = "coinspack3";
        kProductNameCoins5Consumable = "coinspack2";
        kProductNameCoins6Consumable = "coinspack1";
        kProductNameCoins7Consumable = "remove_ads";
        kProductNameCoins8Consumable = "unlock_game";
        kProductNameCoins9Consumable = "rewards_2x";
        kProductNameCoins10Consumable = "special_rewards";
        kProductNameCoins11Consumable = "unlock_vehicles";
        kProductNameCoins12Consumable = "unlock_levels";
        kProductNameCoins13Consumable = "buy_tanker1";
        kProductNameCoins14Consumable = "buy_tanker2";
        kProductNameCoins15Consumable = "buy_tanker3";
    }
}
