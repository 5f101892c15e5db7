// Stand-in for the game's custom Android activity (Java): the billing methods. The state the game polls is 1 (pending) until a purchase answers: 2 (cancelled by the user) unless a test set BillingStandIn.NextPurchasePaid, then 0 (paid).
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace HeadlessUnity.Android {

	public partial class UnityActivity {
		const int IabOk = 0, IabPending = 1, IabCancel = 2, IabFail = 3, IabRestore = 4;
		int iabState = IabPending;
		string iabSku = string.Empty;
		readonly List<string> permanentSkus = new List<string>();

		/// <summary>Lists the SKUs (JSON arrays of all and of the permanent ones) and answers their prices as {sku: price}.</summary>
		public string setProductsIAB(string allIdsJson, string permanentIdsJson) {
			JObject prices = new JObject();
			foreach (JToken sku in JArray.Parse(allIdsJson)) prices[(string)sku] = BillingStandIn.List((string)sku);
			foreach (JToken sku in JArray.Parse(permanentIdsJson)) if (!permanentSkus.Contains((string)sku)) permanentSkus.Add((string)sku);
			Debug.Log("[Billing] " + prices.Count + " products listed");
			return prices.ToString(Newtonsoft.Json.Formatting.None);
		}

		public void purchaseIAB(string sku) {
			iabSku = sku;
			if (!BillingStandIn.Catalogue.ContainsKey(sku) || BillingStandIn.Owned.Contains(sku)) iabState = IabFail;
			else if (BillingStandIn.TakePaid()) {
				iabState = IabOk;
				if (permanentSkus.Contains(sku)) BillingStandIn.Owned.Add(sku);
			} else iabState = IabCancel;
			Debug.Log("[Billing] purchase " + sku + " -> " + (iabState == IabOk ? "paid" : iabState == IabCancel ? "cancelled" : "failed"));
		}

		public int getResponseStateIAB() { return iabState; }
		public string getSKU() { return iabSku; }

		/// <summary>Reports the permanent SKUs owned; with none owned there is nothing to report.</summary>
		public void restorePurchasesIAB(string unused) {
			Debug.Log("[Billing] restore -> " + BillingStandIn.Owned.Count + " owned");
			if (BillingStandIn.Owned.Count == 0) return;
			iabState = IabRestore;
			iabSku = new JArray(BillingStandIn.Owned).ToString(Newtonsoft.Json.Formatting.None);
		}

		public void unityMessageReadIAB() {
			iabState = IabPending;
			iabSku = string.Empty;
		}
	}
}
