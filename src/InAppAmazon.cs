/*
 * Routes in-app purchase traffic through the AmazonIAP plugin for subclasses of InAppBase. While
 * the component is enabled it subscribes to the static AmazonIAPManager events, and OnDisable
 * removes the same handlers, so events stop reaching a disabled or destroyed object. A restore
 * request sends every product's name_id as an item data request. The reply writes store prices
 * onto the matching products and raises eventPricesRetrieved. A successful purchase is forwarded
 * by SKU to purchaseCompleteCallback, and a failure by its reason text to purchaseErrorCallback.
 * The remaining events and native hooks have empty bodies.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class InAppAmazon : InAppBase
{

    /// <summary>
    /// Unity calls this again after every disable, so the subscriptions stay balanced only if
    /// OnDisable removes exactly this set of eight handlers.
    /// </summary>
    void OnEnable()
    {
        // Listen to all events
        AmazonIAPManager.itemDataRequestFailedEvent += itemDataRequestFailedEvent;
        AmazonIAPManager.itemDataRequestFinishedEvent += itemDataRequestFinishedEvent;
        AmazonIAPManager.purchaseFailedEvent += purchaseFailedEvent;
        AmazonIAPManager.purchaseSuccessfulEvent += purchaseSuccessfulEvent;
        AmazonIAPManager.purchaseUpdatesRequestFailedEvent += purchaseUpdatesRequestFailedEvent;
        AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent += purchaseUpdatesRequestSuccessfulEvent;
        AmazonIAPManager.onSdkAvailableEvent += onSdkAvailableEvent;
        AmazonIAPManager.onGetUserIdResponseEvent += onGetUserIdResponseEvent;
    }


    void OnDisable()
    {
        // Remove all event handlers
        AmazonIAPManager.itemDataRequestFailedEvent -= itemDataRequestFailedEvent;
        AmazonIAPManager.itemDataRequestFinishedEvent -= itemDataRequestFinishedEvent;
        AmazonIAPManager.purchaseFailedEvent -= purchaseFailedEvent;
        AmazonIAPManager.purchaseSuccessfulEvent -= purchaseSuccessfulEvent;
        AmazonIAPManager.purchaseUpdatesRequestFailedEvent -= purchaseUpdatesRequestFailedEvent;
        AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent -= purchaseUpdatesRequestSuccessfulEvent;
        AmazonIAPManager.onSdkAvailableEvent -= onSdkAvailableEvent;
        AmazonIAPManager.onGetUserIdResponseEvent -= onGetUserIdResponseEvent;
    }

    void itemDataRequestFailedEvent()
    {
    }

    /// <summary>
    /// Copies the store's price string onto each product whose name_id equals the item's sku, then
    /// raises eventPricesRetrieved once. unavailableSkus is not read, so those products keep their
    /// previous price.
    /// </summary>
    void itemDataRequestFinishedEvent(List<string> unavailableSkus, List<AmazonItem> availableItems)
    {
        foreach (AmazonItem item in availableItems)
        {
            InAppProduct product = getProductByNameID(item.sku);
            product.price = item.price;
        }
        eventPricesRetrieved();
    }

    /// <summary>
    /// The failure reason text, not a product id, becomes the productId argument of
    /// purchaseErrorCallback.
    /// </summary>
    void purchaseFailedEvent(string reason)
    {
        purchaseErrorCallback(reason);
    }

    void purchaseSuccessfulEvent(AmazonReceipt receipt)
    {
        purchaseCompleteCallback(receipt.sku);
    }

    void purchaseUpdatesRequestFailedEvent()
    {
    }

    void purchaseUpdatesRequestSuccessfulEvent(List<string> revokedSkus, List<AmazonReceipt> receipts)
    {
    }

    void onSdkAvailableEvent(bool isTestMode)
    {
    }

    void onGetUserIdResponseEvent(string userId)
    {
    }

    protected override void InitNative()
    {
    }

    // Call to start purchase work flow.
    protected override void RequestPurchaseNative(string name)
    {
        AmazonIAP.initiatePurchaseRequest(name);
    }

    // When re-installing the application, the user may restore their past purchases that were
    // consumed or are subscriptions. This method would be called when
    // the user taps a button indicating they want to restore their purchases.
    protected override void RequestRestoreNative(bool auto = false)
    {
        // retrieve info about all SKUs that will differentiate consumable vs non-consumable.

        string[] skus = new string[productsList.Count];
        // Collects every catalogue identifier so that a single item data request covers the whole
        // catalogue.
        for (int i = 0; i < productsList.Count; i++)
        {
            skus[i] = productsList[i].name_id;
        }

        AmazonIAP.initiateItemDataRequest(skus);
    }

    protected override void purchaseRestoreCallbackNative(string productId)
    {
    }

    protected override void retrieveInAppPricesNative()
    {
    }

    protected override void purchaseCompleteCallbackNative(string productId)
    {
    }

    protected override void purchaseCancelledCallbackNative(string productId)
    {
    }

    protected override void purchaseErrorCallbackNative(string productId)
    {
    }
}
