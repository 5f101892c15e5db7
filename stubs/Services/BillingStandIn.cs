// Stand-in for the app stores' billing service (Google Play billing behind the activity, Amazon IAP): the catalogue of the SKUs the game asks for, and the answer to a purchase, unpaid unless a test asks otherwise.
using System.Collections.Generic;

namespace HeadlessUnity {

	public static class BillingStandIn {
		/// <summary>Set only by a test: the next purchase is paid (once), instead of being cancelled by the user.</summary>
		public static bool NextPurchasePaid;
		/// <summary>Price text of every SKU the game asked for; a SKU first asked for is listed at DefaultPrice.</summary>
		public static readonly Dictionary<string, string> Catalogue = new Dictionary<string, string>();
		public static string DefaultPrice = "€0.99";
		/// <summary>Permanent SKUs bought (paid) in this run; they are what a restore finds.</summary>
		public static readonly List<string> Owned = new List<string>();

		internal static string List(string sku) {
			string price;
			if (!Catalogue.TryGetValue(sku, out price)) Catalogue[sku] = price = DefaultPrice;
			return price;
		}

		/// <summary>Whether this purchase is paid; the switch is used up.</summary>
		internal static bool TakePaid() {
			bool paid = NextPurchasePaid;
			NextPurchasePaid = false;
			return paid;
		}
	}
}
