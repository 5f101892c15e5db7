// Stand-in for the analytics service (Tracker: category, action and value events): prints each event.
using UnityEngine;

public static class Tracker {
	static void Track(string kind, string category, string action, long value = 0) {
		Debug.Log("[Tracker] " + kind + " " + category + " / " + action + (value != 0 ? " = " + value : ""));
	}

	public static void trackGUI(string category, string action) { Track("GUI", category, action); }
	public static void trackUser(string category, string action) { Track("User", category, action); }
	public static void trackArcade(string category, string action) { Track("Arcade", category, action); }
	public static void trackEventos(string category, string action) { Track("Eventos", category, action); }
	public static void trackMultiplayer(string category, string action) { Track("Multiplayer", category, action); }
	public static void trackIAPs(string action, string product, long cents) { Track("IAPs", action, product, cents); }
	public static void trackStore(string category, string action, long value) { Track("Store", category, action, value); }
	public static void trackTeamManager(string category, string action, long value) { Track("TeamManager", category, action, value); }
	public static void trackPopUps(string category, string action, long value) { Track("PopUps", category, action, value); }
	public static void trackRuleta(string category, string action, long value) { Track("Ruleta", category, action, value); }
}
