using UnityEngine;
using fastJSON;

/// <summary>
/// Purchase and restore requests reach empty methods, so no result callback follows. Price
/// retrieval neither calls initInapps nor raises eventPricesRetrieved.
/// </summary>
public abstract class InAppWindows : InAppBase
{
    protected override void InitNative()
    {
    }

    protected override void RequestPurchaseNative(string name)
    {
        startPurchaseInApp(name);
    }

    // When re-installing the application, the user may restore their past purchases that were
    // consumed or are subscriptions. This method would be called when
    // the user taps a button indicating they want to restore their purchases.
    protected override void RequestRestoreNative(bool auto = false)
    {
        restorePurchases();
    }

    protected override void retrieveInAppPricesNative()
    {
    }

    protected override void purchaseCompleteCallbackNative(string productId)
    {
    }

    /// <summary>
    /// Always returns an empty string.
    /// </summary>
    public string initInapps(string ent, string permanent, string[] iphoneIds)
    {
        return string.Empty;
    }

    public void startPurchaseInApp(string name)
    {
    }

    public void restorePurchases()
    {
    }

    protected override void purchaseRestoreCallbackNative(string productId)
    {
    }

    protected override void purchaseCancelledCallbackNative(string productId)
    {
    }
    protected override void purchaseErrorCallbackNative(string productId)
    {
    }
}
