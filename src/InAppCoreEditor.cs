using UnityEngine;

public abstract class InAppCoreEditor : InAppBase {
    // Use this for initialization
    protected override void InitNative()
    {
    }

    // Called to start purchase work flow.
    protected override void RequestPurchaseNative(string name)
    {
        // In the editor every purchase succeeds at once without a store, so purchase flows can be
        // tested. Restores and price requests do nothing, and eventPricesRetrieved is never raised
        // here.
        purchaseCompleteCallback(name);
    }

    // When re-installing the application, the user may restore their past purchases that were
    // consumed or are subscriptions. This method should be implemented
    // to get the restored purchases on the Apple Store, and should be 
    // called by the user taps a button indicating they want to restore
    // their purchases.
    protected override void RequestRestoreNative(bool auto = false)
    {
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
