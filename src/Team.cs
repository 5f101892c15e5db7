/// <summary>
/// The user's team: five slots, null when empty. teamLevel counts the slots opened so far.
/// </summary>
public class Team {
	public Player[] players;
	public int teamLevel;

	/// <summary>
	/// Puts the player in the first empty slot and saves the user; like the legendary purchase
	/// (InAppsSwipe.AwardProduct) it opens that slot when it lies past teamLevel. False when the
	/// team is full.
	/// </summary>
	public bool addPlayer(Player p) {
		for (int i = 0; i < players.Length; i++) {
			if (players[i] == null) {
				players[i] = p;
				if (teamLevel <= i) {
					teamLevel = i + 1;
				}
				God.gameStates.saveUser();
				return true;
			}
		}
		return false;
	}

	public int countPlayers() {
		int n = 0;
		foreach (Player p in players) {
			if (p != null) {
				n++;
			}
		}
		return n;
	}
}
