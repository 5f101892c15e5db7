// Stand-in for the ad services (Banners: AdMob interstitials; AdVideoManager: rewarded videos): an ad "shows" at once and is watched to the end; a rewarded video takes half a minute of game time to load, after the start and after each one watched.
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
	const float LoadSeconds = 30f;
	/// <summary>When each zone's next video is loaded (realtimeSinceStartup); a zone not listed loads its first one from the start.</summary>
	static readonly Dictionary<string, float> loadedAt = new Dictionary<string, float>();

	public static bool isAwardedVideoAvailable(string zone) {
		float at;
		if (!loadedAt.TryGetValue(zone, out at)) at = LoadSeconds;
		return Time.realtimeSinceStartup >= at;
	}

	/// <summary>The video plays to the end, then the reward (the zone's name, amount 1) is given; the next one starts loading.</summary>
	public static void ShowAwardedVideo(string zone, Action<string, int> onReward) {
		loadedAt[zone] = Time.realtimeSinceStartup + LoadSeconds;
		Debug.Log("[Ads] rewarded video " + zone + " watched");
		if (onReward != null) onReward(zone, 1);
	}
}
