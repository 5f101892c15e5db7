// Stand-in for the game's web server: what it stores (users, friends, scores, events, matches, messages, promo codes), kept in one JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

class User {
	public string fid, name = "", img = "", notid = "", lang = "";
	public List<string> friends = new List<string>();
	public string data;                    // the last uploaded UserData, exactly as sent (t=user, d)
	public int version = -1;               // its versionNumber
	public long checkin;                   // last fb_data
	public int paidDay;                    // day of paidMissions
	public List<string> paidMissions = new List<string>();   // daily missions paid on paidDay (t=diaria_ok)
	public Dictionary<string, int[]> claims = new Dictionary<string, int[]>();   // event id -> {claimedReward, claimedMultiReward}
}

class GameEvent {
	public int id;                         // the cloud event id (God.cloudEventID)
	public double days = 30;               // length given to an event seeded with StartDate 0
	public JObject data;                   // the MatchEvent as the game deserializes it
}

class Promo {
	public string code, gift, game;        // gift as UIOptions reads it: soft_N, hard_N, spend_N, item_N, player_N, life
	public int uses;                       // 0: any number of devices
	public List<string> devices = new List<string>();
}

class Upload {                             // a played match sent with set.php score/match: a rival for get_multi
	public int id;
	public string fid, rid;
	public int lv;
	public double sc;
	public string d;
	public long at;
}

class MultiMatch {
	public int id;
	public string kind;                    // "friend" (send_friend) or "rand" (end_multi)
	public string p1, p2, ni, rnk, pid, d;
	public int r1;
	public int r2 = -1;                    // -1 until the rival answers
	public int state;                      // MultiplayerEntry.EMultiState: 0 pending, 1 played, 2 paid
	public List<string> hidden = new List<string>();
	public long at;
}

class Message {
	public int id;
	public string from, to, tipo, texto, accion, fbrequest;
	public int regalo;
	public long at;
}

class Store {
	public int nextId = 1;
	public string promoSecret = "";
	public List<GameEvent> events = new List<GameEvent>();
	public JArray misiones = new JArray();
	public JToken camino;                  // null: the game keeps the campaigns it builds itself
	public string inter = "";              // interstitial rules; empty: the game uses its own
	public List<Promo> promos = new List<Promo>();
	public Dictionary<string, User> users = new Dictionary<string, User>();
	public Dictionary<string, Dictionary<string, double>> scores = new Dictionary<string, Dictionary<string, double>>();
	public List<Upload> uploads = new List<Upload>();
	public List<MultiMatch> multis = new List<MultiMatch>();
	public List<Message> messages = new List<Message>();

	[JsonIgnore] public string file;

	public static long Now() {
		string t = Environment.GetEnvironmentVariable("GAME_SERVER_TIME");
		return string.IsNullOrEmpty(t) ? DateTimeOffset.UtcNow.ToUnixTimeSeconds() : long.Parse(t);
	}

	/// <summary>
	/// The stored file, or the seed when there is none yet: events seeded with StartDate 0 follow one another,
	/// the first starting at the real time the store is made (GAME_SERVER_TIME moves only the server's clock).
	/// </summary>
	public static Store Load(string file, string seed) {
		Store s;
		if (File.Exists(file)) {
			s = JsonConvert.DeserializeObject<Store>(File.ReadAllText(file));
		} else {
			s = File.Exists(seed) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(seed)) : new Store();
			long start = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			foreach (GameEvent e in s.events) {
				if ((long?)e.data["StartDate"] is null or 0) {
					e.data["StartDate"] = start;
					e.data["EndDate"] = start += (long)(e.days * 86400);
				}
			}
		}
		s.file = file;
		s.Save();
		return s;
	}

	public void Save() {
		string tmp = file + ".tmp";
		File.WriteAllText(tmp, JsonConvert.SerializeObject(this, Formatting.Indented));
		File.Move(tmp, file, true);
	}

	public int NewId() { return nextId++; }

	public User UserFor(string fid) {
		if (string.IsNullOrEmpty(fid)) return null;
		if (!users.TryGetValue(fid, out User u)) users[fid] = u = new User { fid = fid };
		return u;
	}

	public void AddFriend(User me, string other) {
		if (string.IsNullOrEmpty(other) || other == me.fid) return;
		if (!me.friends.Contains(other)) me.friends.Add(other);
		if (users.TryGetValue(other, out User o) && !o.friends.Contains(me.fid)) o.friends.Add(me.fid);
	}

	/// <summary>ProfileData as the game reads it.</summary>
	public JObject Profile(string fid) {
		users.TryGetValue(fid ?? "", out User u);
		return new JObject { ["FacebookID"] = fid, ["NamePlayer"] = u?.name ?? "", ["Image"] = u?.img ?? "", ["NotificationsID"] = u?.notid ?? "" };
	}

	/// <summary>DataFriends: the friends the server knows, by id.</summary>
	public JObject Friends(User me) {
		JObject amigos = new JObject();
		foreach (string f in me.friends) if (users.ContainsKey(f)) amigos[f] = Profile(f);
		return new JObject { ["amigos"] = amigos };
	}

	/// <summary>A ranking's scores, best first (ties: lower id first).</summary>
	public List<KeyValuePair<string, double>> Board(string rid) {
		if (!scores.TryGetValue(rid ?? "", out var board)) return new List<KeyValuePair<string, double>>();
		return board.OrderByDescending(p => p.Value).ThenBy(p => p.Key, StringComparer.Ordinal).ToList();
	}

	public double ScoreOf(string rid, string fid) {
		return scores.TryGetValue(rid ?? "", out var board) && fid != null && board.TryGetValue(fid, out double v) ? v : 0;
	}

	public GameEvent EventById(string id) {
		return events.FirstOrDefault(e => e.id.ToString() == id || (string)e.data["IDEvento"] == id);
	}

	public GameEvent ActiveEvent(long now) {
		return events.FirstOrDefault(e => (long)e.data["StartDate"] <= now && now < (long)e.data["EndDate"]);
	}

	/// <summary>The three daily missions of a day: consecutive ids of the mission list, moving on each day.</summary>
	public List<string> DailyIds(int day) {
		List<string> ids = new List<string>();
		for (int k = 0; k < 3 && misiones.Count > 0; k++) ids.Add((string)misiones[(day * 3 + k) % misiones.Count]["missionID"]);
		return ids;
	}

	public static string Md5(string s) {
		return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s ?? ""))).ToLowerInvariant();
	}

	public static string Hash(JToken t) { return t == null || t.Type == JTokenType.Null ? "" : Md5(t.ToString(Formatting.None)); }

	public static JToken Parse(string json) {
		if (string.IsNullOrEmpty(json)) return null;
		try { return JToken.Parse(json); } catch (JsonException) { return null; }
	}
}
