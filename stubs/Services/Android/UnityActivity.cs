// Stand-in for the game's custom Android activity (Java): the game-services methods. Sign-in state is kept, achievements and scores are recorded and printed.
using System.Collections.Generic;
using UnityEngine;

namespace HeadlessUnity.Android {

	public partial class UnityActivity {
		bool signedIn;
		public readonly HashSet<string> unlocked = new HashSet<string>();
		public readonly Dictionary<string, int> increments = new Dictionary<string, int>();
		public readonly Dictionary<string, int> scores = new Dictionary<string, int>();

		public bool isSignedIn() { return signedIn; }
		public void signInGames() { signedIn = true; Debug.Log("[GameServices] signed in"); }
		public void signOutGames() { signedIn = false; Debug.Log("[GameServices] signed out"); }
		public string getShowNameGame() { return signedIn ? "Local Player" : string.Empty; }
		public string getPlayerId() { return signedIn ? "g-local-player" : string.Empty; }

		public void sendAchievementGame(string code) {
			unlocked.Add(code);
			Debug.Log("[GameServices] achievement " + code + " unlocked");
		}
		public void sendIncrementalAchievementGame(string code, int val) {
			int now;
			increments.TryGetValue(code, out now);
			increments[code] = now + val;
			Debug.Log("[GameServices] achievement " + code + " +" + val + " = " + increments[code]);
		}
		public void sendScoreGame(string board, int val) {
			int best;
			if (!scores.TryGetValue(board, out best) || val > best) scores[board] = val;
			Debug.Log("[GameServices] score " + val + " sent to " + board);
		}
		public void showAchievementsGames() { Debug.Log("[GameServices] achievements shown: " + string.Join(", ", unlocked)); }
		public void showLeaderboardsGames(string board) { Debug.Log("[GameServices] leaderboard " + board + " shown"); }
	}
}
