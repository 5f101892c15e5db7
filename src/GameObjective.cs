/// <summary>
/// A match's goal (score or baskets) and its limits (time, attempts). Saved with the match data,
/// so every part has a public constructor and public fields.
/// </summary>
public class GameObjective
{
	public class ScoreObjective
	{
		public enum EScoreObjective { NONE, MINIMUM, GEATER_THAN_OPONENT }
		public EScoreObjective type;
		public int minimumScore;
		public int bronzeScore;
		public int silverScore;
		public int goldScore;
	}

	public class ShotsObjective
	{
		public enum EShotsObjective { NONE, MINIMUM, CONSECUTIVE_SHOTS, GEATER_THAN_OPONENT }
		public EShotsObjective type;
		public int minimumShots;
		public int bronzeBaskets;
		public int silverBaskets;
		public int goldBaskets;
	}

	public class TimeRestriction
	{
		public enum ETimeRestriction { NONE, TIME }
		public ETimeRestriction type;
		/// <summary>Seconds.</summary>
		public int timeRestriction;
	}

	public class IntentsRestriction
	{
		public enum EIntentsRestriction { NONE, INTENTS }
		public EIntentsRestriction type;
		/// <summary>Shots each player may take.</summary>
		public int intentsRestriction;
	}

	public class Objective
	{
		public ScoreObjective score = new ScoreObjective();
		public ShotsObjective shots = new ShotsObjective();
		public TimeRestriction time = new TimeRestriction();
		public IntentsRestriction intents = new IntentsRestriction();
	}

	public Objective objective;

	/// <summary>
	/// True when the match (p null) or player p is done: the clock (Game.timeLeft) ran out, the
	/// attempts are used up, or, when neither limit is set, the goal is reached (in one on one by
	/// either side: first to the score).
	/// </summary>
	public bool CheckGameEnd(object p)
	{
		if (objective == null)
			return false;
		if (objective.time.type == TimeRestriction.ETimeRestriction.TIME && Game.Instance.timeLeft <= 0f)
			return true;

		PlayerStateController player = p as PlayerStateController;
		if (player != null)
			return IsPlayerDone(player);

		// For the whole match: the attempts end it once every player used them, the goal once any
		// player reached it.
		bool allDone = true, anyDone = false;
		foreach (PlayerStateController[] team in new PlayerStateController[][] { Game.Instance.Team1, Game.Instance.Team2 })
		{
			if (team == null)
				continue;
			foreach (PlayerStateController pl in team)
			{
				if (pl == null)
					continue;
				bool done = IsPlayerDone(pl);
				allDone &= done;
				anyDone |= done;
			}
		}
		if (objective.intents.type == IntentsRestriction.EIntentsRestriction.INTENTS)
			return allDone;
		return anyDone;
	}

	bool IsPlayerDone(PlayerStateController p)
	{
		if (objective.intents.type == IntentsRestriction.EIntentsRestriction.INTENTS)
			return p.shotsFired >= objective.intents.intentsRestriction;
		if (objective.time.type == TimeRestriction.ETimeRestriction.TIME)
			return false;
		if (objective.score.type != ScoreObjective.EScoreObjective.NONE)
			return p.score >= objective.score.minimumScore && objective.score.minimumScore > 0;
		if (objective.shots.type == ShotsObjective.EShotsObjective.CONSECUTIVE_SHOTS)
			return p.maxConsecutiveShots >= objective.shots.minimumShots && objective.shots.minimumShots > 0;
		if (objective.shots.type != ShotsObjective.EShotsObjective.NONE)
			return p.shotsIn >= objective.shots.minimumShots && objective.shots.minimumShots > 0;
		return false;
	}

	/// <summary>
	/// Medals the user (Team1[0]) earned: 0 when the goal was missed, else 1 bronze, 2 silver or
	/// 3 gold by the bronze/silver/gold thresholds. Against an opponent the value is the margin.
	/// </summary>
	public int CheckObjective()
	{
		if (objective == null)
			return 0;
		PlayerStateController me = Game.Instance.Team1[0];
		PlayerStateController rival = Game.Instance.Team2 != null && Game.Instance.Team2.Length > 0 ? Game.Instance.Team2[0] : null;
		int value, minimum, bronze, silver, gold;
		if (objective.score.type != ScoreObjective.EScoreObjective.NONE)
		{
			value = me.score;
			minimum = objective.score.minimumScore;
			bronze = objective.score.bronzeScore; silver = objective.score.silverScore; gold = objective.score.goldScore;
			if (objective.score.type == ScoreObjective.EScoreObjective.GEATER_THAN_OPONENT)
			{
				value -= rival != null ? rival.score : 0;
				if (value <= 0)
					return 0;
			}
		}
		else if (objective.shots.type != ShotsObjective.EShotsObjective.NONE)
		{
			value = objective.shots.type == ShotsObjective.EShotsObjective.CONSECUTIVE_SHOTS ? me.maxConsecutiveShots : me.shotsIn;
			minimum = objective.shots.minimumShots;
			bronze = objective.shots.bronzeBaskets; silver = objective.shots.silverBaskets; gold = objective.shots.goldBaskets;
			if (objective.shots.type == ShotsObjective.EShotsObjective.GEATER_THAN_OPONENT)
			{
				value -= rival != null ? rival.shotsIn : 0;
				if (value <= 0)
					return 0;
			}
		}
		else
			return 0;

		if (value < minimum)
			return 0;
		if (value >= gold)
			return 3;
		if (value >= silver)
			return 2;
		return value >= bronze ? 1 : 0;
	}
}
