/*
 * Wraps Unity IAP for one app-wide instance that survives scene loads. On Start it registers the
 * three inspector lists of product IDs with the chosen store and initializes asynchronously. Once
 * `OnInitialized` has stored the controller, the `Buy` methods start purchases. Results come back
 * through `ProcessPurchase` or `OnPurchaseFailed` and go to the `IPurchaser` passed in the latest
 * `Buy` call. The controller is static, so a later instance does not reinitialize.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Purchasing;
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Set in every Awake, so the most recently awakened `Purchaser` is the one `Instance` returns.
    /// </summary>
    private static Purchaser mInstance;
    public ePurchaseStore _Store;
    public string[] _ProductIDsConsumable;
    public string[] _ProductIDsNonConsumable;
    public string[] _ProductIDsSubscription;

    /// <summary>
    /// Static and assigned only in `OnInitialized`. Both this and the extension provider stay null
    /// if initialization fails.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    /// <summary>
    /// Receiver of purchase results. Each `Buy` call replaces it, so results of an earlier pending
    /// purchase go to the newer receiver.
    /// </summary>
    private IPurchaser mPurchaseInterface;

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        mInstance = this;
    }
    public static Purchaser Instance
    {
        get
        {
            return mInstance;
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
        Debug.Log("PURCHASE INTILIZER");
        if (IsInitialized())
        {
            return;
        }

        string store = "GooglePlay";

        // Any `_Store` value other than `AppleAppStore` maps to "GooglePlay".
        switch (_Store)
        {
            case ePurchaseStore.GooglePlay:
                store = "GooglePlay";
                break;
            case ePurchaseStore.AppleAppStore:
                store = "AppleAppStore";
                break;
            default:
                store = "GooglePlay";
                break;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        //Consumable
        for (int i = 0; i < _ProductIDsConsumable.Length; i++)
        {
            // Each product's own ID also serves as its store-specific ID for the selected store.
            // The same holds in the two loops below.
            builder.AddProduct(_ProductIDsConsumable[i], ProductType.Consumable, new IDs { { _ProductIDsConsumable[i], store} });
        }



        //NonConsumable
        for (int x = 0; x < _ProductIDsNonConsumable.Length; x++)
        {
            builder.AddProduct(_ProductIDsNonConsumable[x], ProductType.NonConsumable, new IDs { { _ProductIDsNonConsumable[x], store} });
        }


        //subscriptions
        for (int y = 0; y < _ProductIDsSubscription.Length; y++)
        {
            builder.AddProduct(_ProductIDsSubscription[y], ProductType.Subscription, new IDs { { _ProductIDsSubscription[y], store} });
        }


        // Asynchronous: the outcome arrives later in `OnInitialized` or `OnInitializeFailed`.
        UnityPurchasing.Initialize(this, builder);
    }
    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    /// <summary>
    /// All three `Buy` methods behave the same way. The product type is not passed on, and the type
    /// reported on success comes from `GetPurchaseItemType` instead.
    /// </summary>
    public void BuyConsumable(string productId, IPurchaser purchaseInterface)
    {
        mPurchaseInterface = purchaseInterface;
        BuyProductID(productId);
    }
    public void BuyNonConsumable(string productId, IPurchaser purchaseInterface)
    {
        mPurchaseInterface = purchaseInterface;
        BuyProductID(productId);
    }
    public void BuySubscription(string productId, IPurchaser purchaseInterface)
    {
        mPurchaseInterface = purchaseInterface;
        BuyProductID(productId);
    }
    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // `WithID` returns null for an ID that was not registered, which leads to the failure
            // branch below.
            Product product = m_StoreController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                string errorToReport = "BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase";
                // These failures are reported right away, during the `Buy` call, and not through a
                // store callback.
                mPurchaseInterface.PurchaseFailed(productId, errorToReport);
            }
        }
        else
        {
            string errorToReport = "BuyProductID FAIL. Not initialized.";
            mPurchaseInterface.PurchaseFailed(productId, errorToReport);
        }
    }
    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring runs only on iOS and macOS. The callback only logs, and any restored
        // transactions arrive through `ProcessPurchase`.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    #region IStoreListener
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// The failure is only logged. The controller stays null, so later `Buy` calls report "Not
    /// initialized" and `InitializePurchasing` can run again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }
    
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string purchasedID = args.purchasedProduct.definition.id;
        ePurchaseItemType itemType = GetPurchaseItemType(purchasedID);
        if (itemType != ePurchaseItemType.UnIdentifiable)
        {
            mPurchaseInterface.PurchaseSuccessful(purchasedID, itemType);
        }
        else
        {
            string errorMsg = "ProcessPurchase: FAIL. Unrecognized product: " + purchasedID;
            mPurchaseInterface.PurchaseFailed(purchasedID, errorMsg);
        }
        // Returns `Complete` even for an unrecognized product, so the store closes the transaction
        // either way.
        return PurchaseProcessingResult.Complete;
    }
    
    public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, PurchaseFailureReason failureReason)
    {
        // Reports the store-specific ID. With the configuration built above, this equals the
        // product ID.
        string productID = product.definition.storeSpecificId;
        string errorMsg = string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason);
        mPurchaseInterface.PurchaseFailed(productID, errorMsg);
    }
    /// <summary>
    /// Matching ignores case and checks all three lists in order, so a later match overrides an
    /// earlier one. For example, an ID listed as both consumable and subscription comes back as
    /// `Subscription`.
    /// </summary>
    public ePurchaseItemType GetPurchaseItemType(string purchaseID)
    {
        ePurchaseItemType itemType = ePurchaseItemType.UnIdentifiable;
        
        for (int i = 0; i < _ProductIDsConsumable.Length; i++)
        {
            if (String.Equals(purchaseID, _ProductIDsConsumable[i], StringComparison.OrdinalIgnoreCase))
            {
                itemType = ePurchaseItemType.Consumable;
            }
        }
        
        for (int x = 0; x < _ProductIDsNonConsumable.Length; x++)
        {
            if (String.Equals(purchaseID, _ProductIDsNonConsumable[x], StringComparison.OrdinalIgnoreCase))
            {
                itemType = ePurchaseItemType.NonConsumable;
            }
        }
        
        for (int y = 0; y < _ProductIDsSubscription.Length; y++)
        {
            if (String.Equals(purchaseID, _ProductIDsSubscription[y], StringComparison.OrdinalIgnoreCase))
            {
                itemType = ePurchaseItemType.Subscription;
            }
        }
        
        return itemType;
    }

    #endregion
    public string GetLocalPriceForProduct(string productId)
    {
        // "---" stays when the store is not initialized or the product is unknown or unavailable.
        string priceStr = "---";
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);
            if (IsInitialized() && product != null && product.availableToPurchase)
            {
                priceStr = product.metadata.localizedPriceString;
            }
        }
        return priceStr;
    }
}
