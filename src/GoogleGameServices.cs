/*
 * Connects the shared static game-services calls to the running Android activity through JNI,
 * calling Java methods on it by name. initializeNative caches that activity in a static field, and
 * every other override checks the field first, so before initialization the calls do nothing. Show
 * and score calls first ask the activity whether the player is signed in. Showing while signed out
 * starts sign-in instead, and achievement calls fall back to sign-in when the Java call throws.
 */
using UnityEngine;
using System;

public class GoogleGameServices : GameServicesBase {
	public static AndroidJavaObject currentActivity = null;

	protected override void initializeNative() {
		// The activity is looked up once and cached. The thread is attached to the JVM before the
		// JNI calls.
		if (currentActivity == null) {	
			AndroidJNI.AttachCurrentThread ();
			// UnityPlayer's static currentActivity field holds the activity Unity runs in.
			AndroidJavaClass UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			currentActivity = UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		}
	}

	protected override void setAchievementNative(string code) {
		try {
			if (currentActivity != null) {
				currentActivity.Call("sendAchievementGame", code);
			}
		} catch (Exception) {
			// Any exception from the Java call is swallowed and answered with a sign-in request.
			signInNative ();
		}
	}

	protected override void addAchievementNative(string code, int val) {
		try {
			if (currentActivity != null) {
				currentActivity.Call("sendIncrementalAchievementGame", code, val);
			}
		} catch (Exception) {
			signInNative ();
		}
	}

	protected override void showAchievementsNative() {
		if (isLoggedNative ())
        {
            if (currentActivity != null) {
                currentActivity.Call("showAchievementsGames");
            }
		} else {
			signInNative ();
		}
	}

	protected override void sendScoreNative(int val, string board) {
		// While signed out, the score is dropped here without a sign-in prompt.
		if (isLoggedNative ()) {
			if (currentActivity != null) {
				// The Java method takes the board before the score, the reverse of this method's
				// parameter order.
				currentActivity.Call ("sendScoreGame", board, val);
			}
		}
	}

	protected override void showLeaderBoardNative(string board) {
		if (isLoggedNative ()) {
			if (currentActivity != null) {
				currentActivity.Call ("showLeaderboardsGames", board);
			}
		} else {
			signInNative ();
		}
	}	

	protected override bool isLoggedNative() {
		// Reports false until initializeNative has cached the activity.
		bool signedIn = false;
		if (currentActivity != null) {
			signedIn = currentActivity.Call<bool>("isSignedIn");
		}
		return signedIn;
	}

	protected override void signInNative() {
		// Skips the request when the player is already signed in, so the fallback sign-ins above
		// are harmless in that case.
		if (!isLoggedNative ()) {
			if (currentActivity != null) {
				currentActivity.Call("signInGames");
			}
		}
	}

	protected override void signOutNative() {
		if (isLoggedNative ()) {
			if (currentActivity != null) {
				currentActivity.Call("signOutGames");
			}
		}
	}

	protected override string getShowNameNative() {
		// Returns an empty string until the activity is cached.
		string val = string.Empty;
		if (currentActivity != null) {
			val = currentActivity.Call<string>("getShowNameGame");
		}
		return val;
	}

	protected override string getPlayerIDNative() {
		string val = string.Empty;
		if (currentActivity != null) {
			// Like the display name, this is empty until the activity is cached.
			val = currentActivity.Call<string>("getPlayerId");
		}
		return val;
	}

}
