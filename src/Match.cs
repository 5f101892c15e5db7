using System.Collections.Generic;

/// <summary>
/// A playable match as listed in a campaign, an event or a multiplayer entry: its rules and state
/// (MatchData), rewards per medal, texts and the cartoons shown after it.
/// </summary>
public class Match {
	public int NumeroMissio;
	public MatchData MatchData { get; set; }

	/// <summary>
	/// One entry per medal: bronze, silver, gold.
	/// </summary>
	public int[] SoftReward = new int[3];
	public int[] HardReward = new int[3];
	public int[] ExpReward = new int[3];

	/// <summary>
	/// Locale keys.
	/// </summary>
	public string Name;
	public string Description;

	/// <summary>
	/// The default value means no cartoon.
	/// </summary>
	public CameraMainController.CartoonType cartoonImageWin;
	public CameraMainController.CartoonType cartoonImageLose;
	public string cartoonLiteralWin;
	public string cartoonLiteralLose;

	/// <summary>
	/// Friends' ranking for this match, filled from the server after it is played.
	/// </summary>
	public List<UserRanking> MatchRanking = new List<UserRanking>();

	public Match() {
	}

	/// <summary>
	/// Id of the match's ranking on the server: "evento_" plus the event id for events (the same
	/// ranking UIEvents reads as "evento_" + cloudEventID), else "arcade_" plus the mission number.
	/// </summary>
	public string getRealId() {
		if (MatchData != null && MatchData.GameType == MatchData.EGameType.Events) {
			return "evento_" + MatchData.MatchID;
		}
		return "arcade_" + NumeroMissio;
	}
}
