// Stand-in for the local notifications service: keeps the one "event ending" notification and prints it when it is scheduled or moved.
using UnityEngine;

public static class Notifications {
	static float eventEndingDue = float.MinValue;

	/// <summary>Schedules the event-ending notification that many minutes ahead, replacing the one before; the same due time again changes nothing.</summary>
	public static void createNotificationEventEnding(int minutes) {
		float due = Time.realtimeSinceStartup + minutes * 60f;
		if (Mathf.Abs(due - eventEndingDue) < 60f) return;
		eventEndingDue = due;
		Debug.Log("[Notifications] event ending notice in " + minutes + " min");
	}
}
