// Stand-in for the app stores' billing service (Google Play billing behind the activity, Amazon IAP): the catalogue of the SKUs the game asks for; every purchase answers unpaid.
using System.Collections.Generic;

namespace HeadlessUnity {

	public static class BillingStandIn {
		/// <summary>Price text of every SKU the game asked for; a SKU first asked for is listed at DefaultPrice.</summary>
		public static readonly Dictionary<string, string> Catalogue = new Dictionary<string, string>();
		public static string DefaultPrice = "€0.99";

		internal static string List(string sku) {
			string price;
			if (!Catalogue.TryGetValue(sku, out price)) Catalogue[sku] = price = DefaultPrice;
			return price;
		}
	}
}
