/// <summary>
/// Outcome of a played match: the player's value (Res1), the opponent's value or the margin over
/// it (Res2) and the medal won.
/// </summary>
public class MatchResult {
	public enum TypeResult { None = 0, Bronze, Silver, Gold }

	public int Res1;
	public int Res2;
	public TypeResult result;
}
