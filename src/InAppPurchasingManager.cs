using UnityEngine;
using System;

using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;


/// <summary>
/// Implements IStoreListener. The controller and extension provider are static, so once one
/// instance has initialized, later instances reuse that store and skip initialization.
/// </summary>
public class InAppPurchasingManager : MonoBehaviour, IStoreListener
{
    #region Store API Pre Stuff
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    private static string keyProduct_noAds_CODE = "NOADS";
    private static string keyProduct_noAds_Google = "voidrider.iap.noads";
    private static string keyProduct_noAds_iOS = "voidrider.iap.noads";

    private static string keyProduct_PackSEAWORLD_CODE = "PACKSEAWORLD";
    private static string keyProduct_PackSEAWORLD_Google = "voidrider.iap.packsea";
    private static string keyProduct_PackSEAWORLD_iOS = "voidrider.iap.packsea";

    private static string keyProduct_PackFANTASY_CODE = "PACKFANTASY";
    private static string keyProduct_PackFANTASY_Google = "voidrider.iap.packfantasy";
    private static string keyProduct_PackFANTASY_iOS = "voidrider.iap.packfantasy";
    #endregion

    #region Start
    void Start()
    {
        // This checks only the controller, while InitializePurchasing checks both fields before
        // building.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // The CODE string is the id used across stores, and each store-specific id maps to it.
        // NonConsumable products stay owned by the account, so ProcessPurchase can fire again for
        // the same product after a restore or reinstall, and its handlers must tolerate repeats.
        builder.AddProduct(keyProduct_noAds_CODE, ProductType.NonConsumable, new IDs
        {
            { keyProduct_noAds_Google, GooglePlay.Name },
            { keyProduct_noAds_iOS, AppleAppStore.Name },
        });

        builder.AddProduct(keyProduct_PackFANTASY_CODE, ProductType.NonConsumable, new IDs
        {
            { keyProduct_PackFANTASY_Google, GooglePlay.Name },
            { keyProduct_PackFANTASY_iOS, AppleAppStore.Name },
        });

        builder.AddProduct(keyProduct_PackSEAWORLD_CODE, ProductType.NonConsumable, new IDs
        {
            { keyProduct_PackSEAWORLD_Google, GooglePlay.Name },
            { keyProduct_PackSEAWORLD_iOS, AppleAppStore.Name },
        });

        // Initialization is asynchronous and ends in OnInitialized or OnInitializeFailed. Until
        // OnInitialized runs, IsInitialized stays false, so BuyProductID only logs and
        // RestorePurchases returns without doing anything.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Both fields must be set. They are assigned together only in OnInitialized.
    /// </summary>
    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Any exception is caught and logged, so a purchase that fails to start never reaches the UI
    /// caller.
    /// </summary>
    private void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        try
        {
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                UnityEngine.Purchasing.Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(product);

                }
                // Otherwise ...
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // Otherwise ...
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        // Complete the unexpected exception handling ...
        catch (Exception e)
        {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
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
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.LogWarning("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.LogWarning("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
    #endregion

    #region IStoreListener
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        // The manager is notified only after both fields are assigned, so its handler can already
        // call the price getters.
        ApplicationManager.instance.CallOnInitializedIAP();
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {

    }

    // Implement IStoreListener logic
    // Process Purchase successful results

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Product ids are compared ordinally against the CODE ids. A purchase matching none of the
        // three grants nothing but is still returned as Complete.
        if (String.Equals(args.purchasedProduct.definition.id, keyProduct_noAds_CODE, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // remove ads
            ApplicationManager.instance.UiManagerScript.MM_AdsDisabled();

            ApplicationManager.instance.UiManagerScript.MM_NoAd.gameObject.SetActive(false);
            AppsFlyerManager.NoAdsBought();
        }
        if (String.Equals(args.purchasedProduct.definition.id, keyProduct_PackFANTASY_CODE, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // unlock packfantasy
            ApplicationManager.instance.ShopManagerScript.UnlockPack(0);
        }
        if (String.Equals(args.purchasedProduct.definition.id, keyProduct_PackSEAWORLD_CODE, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // unlock packsealife
            ApplicationManager.instance.ShopManagerScript.UnlockPack(1);
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, PurchaseFailureReason failureReason)
    {

    }
    #endregion

    #region Purchase
    public void BuyNoAds()
    {
        BuyProductID(keyProduct_noAds_CODE);
    }
    public void BuySeaWorldPack()
    {
        BuyProductID(keyProduct_PackSEAWORLD_CODE);
    }
    public void BuyFantasyPack()
    {
        BuyProductID(keyProduct_PackFANTASY_CODE);
    }
    #endregion

    #region Get Prices
    /// <summary>
    /// Call only after OnInitialized, with an id registered in InitializePurchasing. The result
    /// joins the localized price and the currency code with a space, for example "0.99" and "EUR"
    /// give "0.99 EUR".
    /// </summary>
    private string GetPrices(string _productId)
    {
        UnityEngine.Purchasing.Product product = m_StoreController.products.WithID(_productId);

        return product.metadata.localizedPrice + " " + product.metadata.isoCurrencyCode;
    }

    public string GetNoAdsPrice()
    {
        return GetPrices(keyProduct_noAds_CODE);
    }
    public string GetFantasyPackPrice()
    {
        return GetPrices(keyProduct_PackFANTASY_CODE);
    }

    public string GetSeaWorldPackPrice()
    {
        return GetPrices(keyProduct_PackSEAWORLD_CODE);
    }

    #endregion
}
