/*
 * Match variant that carries the multiplayer entry it was created with.
 */
using UnityEngine;

public class MatchMulti : Match {
	private MultiplayerEntry entry;
	
	public MatchMulti(MultiplayerEntry entry) {	
		this.entry = entry;
	}

	public MultiplayerEntry Entry {
		get { return entry; }
		set { entry = value; }
	}
}
