using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Perfil de Facebook: el usuario (me) con su lista de amigos, o un amigo.
/// Two profiles with the same id are the same person, so re-parsing the friends never repeats one.
/// </summary>
public class FBprofile {
	public string id;
	public string name;
	public string picture;
	public string score;
	public int n;
	public Texture2D photo;
	public List<FBprofile> friends;

	public FBprofile(bool isFriend) {
		if (!isFriend) {
			friends = new List<FBprofile>();
		}
	}

	/// <summary>
	/// A leaderboard entry.
	/// </summary>
	public static FBprofile FBfriend(string id, string name, string score, int n) {
		FBprofile friend = new FBprofile(true);
		friend.id = id;
		friend.name = name;
		friend.score = score;
		friend.n = n;
		return friend;
	}

	public override bool Equals(object obj) {
		FBprofile other = obj as FBprofile;
		return other != null && other.id == id;
	}

	public override int GetHashCode() {
		return id == null ? 0 : id.GetHashCode();
	}
}
