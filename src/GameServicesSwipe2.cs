/*
 * Holds the achievement and leaderboard identifiers for the game as compile-time string constants
 * on a subclass of GoogleGameServices. Callers name an achievement or the leaderboard by member,
 * such as GameServicesSwipe2.HotHand, and the literal text lives in this one place. There are no
 * methods and no state; each constant is a fixed string.
 */
using UnityEngine;

public class GameServicesSwipe2 : GoogleGameServices {

	/// <summary>
	/// The four in-a-row constants form one ladder, at three, six, nine and twelve. Keep any new
	/// step in the same naming pattern.
	/// </summary>
	public const string ThreeInARow = "ACHIEVEMENT_ID_THREE_IN_A_ROW";
	public const string SixInARow = "ACHIEVEMENT_ID_SIX_IN_A_ROW";
	public const string NineInARow = "ACHIEVEMENT_ID_NINE_IN_A_ROW";
	public const string TwelveInARow = "ACHIEVEMENT_ID_TWELVE_IN_A_ROW";
	public const string OnFire = "ACHIEVEMENT_ID_ON_FIRE";
	public const string StarCollector = "ACHIEVEMENT_ID_STAR_COLLECTOR";
	public const string BuzzerBeater = "ACHIEVEMENT_ID_BUZZER_BEATER";
	public const string SuperBuzzerBeater = "ACHIEVEMENT_ID_SUPER_BUZZER_BEATER";
	public const string HotHand = "ACHIEVEMENT_ID_HOT_HAND";
	public const string TwoOnTwo = "ACHIEVEMENT_ID_TWO_ON_TWO";
	public const string ThreeOnThree = "ACHIEVEMENT_ID_THREE_ON_THREE";
	public const string LuckyShot = "ACHIEVEMENT_ID_LUCKY_SHOT";
	/// <summary>
	/// Three, six and nine tiers of the same clean series, in the same pattern as the in-a-row
	/// group above.
	/// </summary>
	public const string ThreeClean = "ACHIEVEMENT_ID_THREE_CLEAN";
	public const string SixClean = "ACHIEVEMENT_ID_SIX_CLEAN";
	public const string NineClean = "ACHIEVEMENT_ID_NINE_CLEAN";
	public const string BadShooter = "ACHIEVEMENT_ID_BAD_SHOOTER";
	public const string GoHome = "ACHIEVEMENT_ID_GO_HOME";
	public const string QuietBall = "ACHIEVEMENT_ID_QUIET_BALL";
	public const string Charged = "ACHIEVEMENT_ID_CHARGED";
	public const string SuperCharged = "ACHIEVEMENT_ID_SUPER_CHARGED";
	/// <summary>
	/// Friend-count tiers at 5, 10 and 15, each a separate achievement constant.
	/// </summary>
	public const string BestFriends5 = "ACHIEVEMENT_ID_BEST_FRIENDS_5";
	public const string BestFriends10 = "ACHIEVEMENT_ID_BEST_FRIENDS_10";
	public const string BestFriends15 = "ACHIEVEMENT_ID_BEST_FRIENDS_15";
	public const string MasterEvent = "ACHIEVEMENT_ID_MASTER_EVENT";
	public const string TheLegend = "ACHIEVEMENT_ID_THE_LEGEND";
	public const string DreamTeam = "ACHIEVEMENT_ID_DREAM_TEAM";
	public const string BadDunker = "ACHIEVEMENT_ID_BAD_DUNKER";

	/// <summary>
	/// The only leaderboard identifier here; the rest are achievement identifiers.
	/// </summary>
	public const string GLOBAL_LEADERBOARD = "LEADERBOARD_ID_GLOBAL";
}
