// Stand-in for the game's custom Android activity (Java): the billing methods. The state the game polls is 1 (pending) until a purchase answers: 2 (cancelled by the user), or 3 (failed) for a SKU never listed.
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace HeadlessUnity.Android {

	public partial class UnityActivity {
		const int IabPending = 1, IabCancel = 2, IabFail = 3;
		int iabState = IabPending;
		string iabSku = string.Empty;

		/// <summary>Lists the SKUs (JSON arrays of all and of the permanent ones) and answers their prices as {sku: price}.</summary>
		public string setProductsIAB(string allIdsJson, string permanentIdsJson) {
			JObject prices = new JObject();
			foreach (JToken sku in JArray.Parse(allIdsJson)) prices[(string)sku] = BillingStandIn.List((string)sku);
			Debug.Log("[Billing] " + prices.Count + " products listed");
			return prices.ToString(Newtonsoft.Json.Formatting.None);
		}

		public void purchaseIAB(string sku) {
			iabSku = sku;
			iabState = BillingStandIn.Catalogue.ContainsKey(sku) ? IabCancel : IabFail;
			Debug.Log("[Billing] purchase " + sku + " -> " + (iabState == IabCancel ? "cancelled" : "failed"));
		}

		public int getResponseStateIAB() { return iabState; }
		public string getSKU() { return iabSku; }

		/// <summary>Reports the permanent SKUs owned: none, as no purchase is paid, so there is nothing to report.</summary>
		public void restorePurchasesIAB(string unused) {
			Debug.Log("[Billing] restore -> 0 owned");
		}

		public void unityMessageReadIAB() {
			iabState = IabPending;
			iabSku = string.Empty;
		}
	}
}
