// Stand-in for the Google Play OBB downloader plug-in: this build carries its data, so it answers as a device with storage and the main expansion file present.
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader {
	public static bool RunningOnAndroid() { return Application.platform == RuntimePlatform.Android; }

	/// <summary>The expansion-file folder of the shared storage (Android/obb/&lt;package&gt;).</summary>
	public static string GetExpansionFilePath() {
		return Path.Combine(Application.persistentDataPath, "Android", "obb", Application.bundleIdentifier);
	}

	public static string GetMainOBBPath(string expansionFilePath) {
		return expansionFilePath == null ? null : Path.Combine(expansionFilePath, "main.1." + Application.bundleIdentifier + ".obb");
	}

	public static void FetchOBB() { Debug.Log("[OBB] fetch: the data is already present"); }
}
