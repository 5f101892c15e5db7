// Stand-in for the Amazon In-App Purchasing plug-in (AmazonIAP, AmazonIAPManager, AmazonItem, AmazonReceipt): item data from BillingStandIn's catalogue; a purchase fails (the user cancels). Answers come on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using HeadlessUnity;
using UnityEngine;

public class AmazonItem {
	public string sku, price, title, description;
}

public class AmazonReceipt {
	public string sku, token;
}

public static class AmazonIAP {
	public static void initiateItemDataRequest(string[] skus) {
		List<AmazonItem> items = skus.Select(s => new AmazonItem { sku = s, price = BillingStandIn.List(s), title = s, description = s }).ToList();
		Debug.Log("[Amazon IAP] item data for " + items.Count + " SKUs");
		Host.AtNextFrame(() => AmazonIAPManager.ItemDataFinished(new List<string>(), items));
	}

	public static void initiatePurchaseRequest(string sku) {
		Debug.Log("[Amazon IAP] purchase " + sku + " -> failed");
		Host.AtNextFrame(() => AmazonIAPManager.PurchaseFailed("FAILED"));
	}
}

/// <summary>The plug-in's events; the SDK-availability, user-id and purchase-updates events are never raised here, as nothing asks for them, nor the purchase-succeeded one, as no purchase is paid.</summary>
public static class AmazonIAPManager {
	public static event Action itemDataRequestFailedEvent;
	public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<AmazonReceipt> purchaseSuccessfulEvent;
	public static event Action purchaseUpdatesRequestFailedEvent;
	public static event Action<List<string>, List<AmazonReceipt>> purchaseUpdatesRequestSuccessfulEvent;
	public static event Action<bool> onSdkAvailableEvent;
	public static event Action<string> onGetUserIdResponseEvent;

	internal static void ItemDataFinished(List<string> unavailable, List<AmazonItem> items) { if (itemDataRequestFinishedEvent != null) itemDataRequestFinishedEvent(unavailable, items); }
	internal static void PurchaseFailed(string reason) { if (purchaseFailedEvent != null) purchaseFailedEvent(reason); }
}
