/// <summary>
/// The rules of a match (type, playground, objective, opponent) and, once set up or played, who
/// plays it, the equipped consumables, the ghost recorded or raced, and the best result won.
/// </summary>
public class MatchData {
	public enum EGameType { None, Arcade, Events, Multiplayer, MultiplayerTests, Challenge, Tutorial, League }
	public enum MatchType { None, ShootContest, ShootContestVS, ThreePoints, OneonOne }

	public int MatchID;
	/// <summary>
	/// A LocationLoader.SCENE; it also sets the lives a match costs (God.GetConsumedLifesForMatch).
	/// </summary>
	public int Playground;
	public EGameType GameType;
	public MatchType matchType;
	public GameObjective Objectiu;
	public Player EnemyPlayer;
	public Player ControllerPlayer;
	public GhostData Ghost;
	public ItemConsumable.EItemConsumable[] Items;
	/// <summary>
	/// Null until the match is won.
	/// </summary>
	public MatchResult Result;

	/// <summary>
	/// Keeps the better medal of the stored and the new result, here and in the user's
	/// CampaignResults (keyed by MatchID, which campaigns keep equal to the mission number), and
	/// saves the user. True when the match had no result before, i.e. it is completed now.
	/// </summary>
	public bool UpdateArcadeResult(MatchResult newResult) {
		bool firstTime = Result == null;
		if (Result == null || newResult.result > Result.result) {
			Result = newResult;
		}
		if (God.usuari != null) {
			if (God.usuari.CampaignResults == null) {
				God.usuari.CampaignResults = new System.Collections.Generic.Dictionary<int, MatchResult>();
			}
			God.usuari.CampaignResults[MatchID] = Result;
			God.gameStates.saveUser();
		}
		return firstTime;
	}
}
