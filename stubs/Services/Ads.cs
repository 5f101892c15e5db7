// Stand-in for the ad services (Banners: AdMob interstitials; AdVideoManager: rewarded videos): an ad "shows" at once and is watched to the end.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Banners {
	static readonly HashSet<string> loaded = new HashSet<string>();

	public static void setupInterstitial(string zoneId) {
		if (loaded.Add(zoneId)) Debug.Log("[Ads] interstitial " + zoneId + " loaded");
	}

	public static void showInterstitial(string zoneId) {
		Debug.Log("[Ads] interstitial " + zoneId + " shown and closed");
	}
}

public static class AdVideoManager {
	public static bool isAwardedVideoAvailable(string zone) { return true; }

	/// <summary>The video plays to the end, then the reward (the zone's name, amount 1) is given.</summary>
	public static void ShowAwardedVideo(string zone, Action<string, int> onReward) {
		Debug.Log("[Ads] rewarded video " + zone + " watched");
		if (onReward != null) onReward(zone, 1);
	}
}
