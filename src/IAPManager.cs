/*
 * Runs in-app purchases through Unity IAP from one persistent manager. Start registers every id in
 * the two inspector arrays with the store. The store later calls OnInitialized, which stores the
 * controller and the extension provider in static fields; until then, purchases and restores only
 * log a failure. A purchase of the first consumable or first non-consumable id, or a successful
 * iOS or macOS restore, writes 0 to "showAds", removes the banner and disables the remove-ads
 * button on InAppUIReference when one exists.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;

public class IAPManager : MonoBehaviour, IStoreListener
{
    public static IAPManager instance;

    /// <summary>
    /// These are static, so the store connection outlives this component, and Start skips a second
    /// initialization.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    //Product Ids
    public string[] consumableProduct;
    public string[] nonConsumableProduct;
    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

    //  initialization
    private void Awake()
    {
        // Any later copy destroys itself, keeping the static instance pointing at the first
        // manager.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // Both static fields are set only in OnInitialized, so this returns early after success. A
        // failed initialization leaves them null, so calling again retries.
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add consumable products
        if (consumableProduct != null)
        {
            // A null array is skipped, so either list may be left unassigned in the inspector.
            for (int i = 0; i < consumableProduct.Length; i++)
            {
                builder.AddProduct(consumableProduct[i], ProductType.Consumable);
            }
        }

        // Add non-consumable products
        if (nonConsumableProduct != null)
        {
            for (int i = 0; i < nonConsumableProduct.Length; i++)
            {
                builder.AddProduct(nonConsumableProduct[i], ProductType.NonConsumable);
            }
        }

        // Initialization is asynchronous; the result arrives later through OnInitialized or
        // OnInitializeFailed on this object.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    //  buy this product
    public void BuyThisProduct(string productId)
    {

        // BuyThisProduct and BuyNonConsumable both pass the id straight through. The product type
        // comes from how the id was registered, not from which method is called.
        BuyProductID(productId);
    }

    // for non consumable in app
    public void BuyNonConsumable(string nonConsumableProductId)
    {
        BuyProductID(nonConsumableProductId);
    }

    // buy subscription
    public void BuySubscription()
    {

    }

    // buy particular product
    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // WithID gives null for an id that was not registered, and the next check turns that
            // into a logged failure.
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The purchase finishes later in ProcessPurchase or OnPurchaseFailed.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    // Restore purchases


    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restores go only through the Apple extension, so every other platform logs and returns.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Only the callback's bool is used. True turns ads off the same way a new purchase
            // does, and false re-enables the remove-ads button; both cases show the restore
            // dialog.
            apple.RestoreTransactions((result) =>
            {
                if (result)
                {
                    PlayerPrefs.SetInt("showAds", 0);
                    PluginManager.instance.HideBanner();

                    // Checked because a scene may have no InAppUIReference.
                    if (InAppUIReference.instance != null)
                    {
                        InAppUIReference.instance.removeAds.interactable = false;
                        InAppUIReference.instance.RestoreMessageDialog.SetActive(true);
                        InAppUIReference.instance.RestoreMessagetext.text = "Restore purchase completed successfully";
                    }
                }
                else
                {
                    Debug.Log("** Failed Due to Some Reason **");

                    if (InAppUIReference.instance != null)
                    {
                        InAppUIReference.instance.removeAds.interactable = true;
                        InAppUIReference.instance.RestoreMessageDialog.SetActive(true);
                        InAppUIReference.instance.RestoreMessagetext.text = "Restore purchase failed due to some reason";
                    }
                }
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //  IStoreListener Methods

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Only index 0 of each array is acted on. The consumable test checks for a null or empty
        // array before it reads index 0.
        if (consumableProduct != null && consumableProduct.Length > 0 &&
            String.Equals(args.purchasedProduct.definition.id, consumableProduct[0], StringComparison.Ordinal))
        { 
            PlayerPrefs.SetInt("showAds", 0);
            PluginManager.instance.DestroyBanner();

            if (InAppUIReference.instance != null)
            {
                InAppUIReference.instance.removeAds.interactable = false;
            }
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (String.Equals(args.purchasedProduct.definition.id, nonConsumableProduct[0], StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("showAds", 0);
            PluginManager.instance.DestroyBanner();
            if (InAppUIReference.instance != null)
            {
                InAppUIReference.instance.removeAds.interactable = false;
            }
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }

        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete is returned for every product, recognized or not, so the store treats each
        // transaction as finished.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // This logs storeSpecificId, while ProcessPurchase logs definition.id.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
                                    product.definition.storeSpecificId, failureReason));
    }
}
