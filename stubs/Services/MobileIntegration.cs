// Stand-in for the game's native Android bridge (mobileIntegration): the display density, the network state, the store page and the share sheet.
using UnityEngine;

public static class mobileIntegration {
	/// <summary>The display density read by DisplayMetricsAndroid; 0 until then.</summary>
	public static float DensityDPI;

	public static void DisplayMetricsAndroid() {
		DensityDPI = Screen.dpi;
		Debug.Log("[Native] display density " + DensityDPI + " dpi");
	}

	public static bool hasInternet() { return Application.internetReachability != NetworkReachability.NotReachable; }

	public static void OpenMarketSite() { Debug.Log("[Native] store page opened"); }

	public static void shareIntent(string text, string ext, string subject) {
		Debug.Log("[Native] share '" + subject + "': " + text + " " + ext);
	}
}
