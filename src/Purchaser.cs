/*
 * Wraps Unity IAP in a lazily made singleton. InitializePurchasing registers each non-empty gem
 * SKU as a consumable and hands itself to Unity IAP as listener. OnInitialized then keeps the
 * controller, lists each product's id and localized price in allItemList, and posts
 * Purchaser_Initialized. BuyProductID starts a store purchase only after initialization and only
 * for a known product; otherwise it reports FAIL at once. Every notice goes through
 * NotificationCenter and is lost when the scene has none.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;

/// <summary>
/// Unity IAP listener. The products are the SKUs of the open shop's gem items; both outcomes of a
/// purchase are posted as Purchaser_Purchase_Completed with "productId" and "result".
/// </summary>
public class Purchaser : IStoreListener
{
    private static Purchaser _instance;
    private IStoreController _storeController;

    public List<IAPItem> allItemList = new List<IAPItem>();

    public static Purchaser Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Purchaser();
            }
            return _instance;
        }
    }

    public bool IsInitialized()
    {
        return _storeController != null;
    }

    public void InitializePurchasing()
    {
        // Only a completed initialization stops a repeat; a call made while one is pending, or
        // after OnInitializeFailed, starts another.
        if (IsInitialized())
        {
            return;
        }
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (ShopGemItem item in ShopPopup.Instance.gemItemList)
        {
            if (!string.IsNullOrEmpty(item._skuid))
            {
                builder.AddProduct(item._skuid, ProductType.Consumable);
            }
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyProductID(string productId)
    {
        // Without a controller, product stays null, so both kinds of failure take the path below.
        Product product = IsInitialized() ? _storeController.products.WithID(productId) : null;
        if (product == null)
        {
            Debug.Log("Purchaser BuyProductID FAIL. Not initialized or unknown product : " + productId);
            PostPurchaseCompleted(productId, "FAIL");
            return;
        }
        _storeController.InitiatePurchase(product);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        _storeController = controller;
        // Cleared first, so a repeated initialization doesn't duplicate entries.
        allItemList.Clear();
        foreach (Product product in controller.products.all)
        {
            allItemList.Add(new IAPItem(product.definition.id, product.metadata.localizedPriceString));
        }
        if (NotificationCenter.Instance != null)
        {
            NotificationCenter.Instance.PostNotification(Message.Purchaser_Initialized, new Dictionary<string, object>(), 0f);
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Purchaser OnInitializeFailed : " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Complete tells Unity IAP the purchase needs no further processing, so it isn't delivered
        // again.
        PostPurchaseCompleted(args.purchasedProduct.definition.id, "SUCCESS");
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("Purchaser OnPurchaseFailed : " + product.definition.id + " " + failureReason);
        // result is the failure reason's enum name, e.g. UserCancelled, alongside the literal
        // SUCCESS and FAIL.
        PostPurchaseCompleted(product.definition.id, failureReason.ToString());
    }

    private void PostPurchaseCompleted(string productId, string result)
    {
        if (NotificationCenter.Instance != null)
        {
            Dictionary<string, object> userInfo = new Dictionary<string, object>();
            userInfo.Add("productId", productId);
            userInfo.Add("result", result);
            // A delay of 0 still defers delivery to NotificationCenter's next Update; it never
            // happens during this call.
            NotificationCenter.Instance.PostNotification(Message.Purchaser_Purchase_Completed, userInfo, 0f);
        }
    }
}
