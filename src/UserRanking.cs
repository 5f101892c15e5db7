/// <summary>
/// One row of a leaderboard reply (RankingData.ranking).
/// </summary>
public class UserRanking : ProfileData {
	public int RankingPosition;
	public double Result;
}
