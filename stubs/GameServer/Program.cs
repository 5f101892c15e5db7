// Stand-in for the game's web server: answers the posts of ServerData and UIOptions (get.php, set.php, multi.php, consume_promocode.php) from the store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

static class Program {
	const int RankingRows = 10;
	static Store db;

	static int Main(string[] args) {
		string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
		int port = string.IsNullOrEmpty(portText) ? 8085 : int.Parse(portText);
		string dir = Environment.GetEnvironmentVariable("GAME_SERVER_DATA");
		if (string.IsNullOrEmpty(dir)) dir = "serverdata";
		Directory.CreateDirectory(dir);
		string seed = Path.Combine(AppContext.BaseDirectory, "seed.json");
		db = Store.Load(Path.Combine(dir, "store.json"), seed);

		HttpListener http = new HttpListener();
		http.Prefixes.Add("http://127.0.0.1:" + port + "/");
		http.Start();
		Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/ with data in " + Path.GetFullPath(dir));
		while (true) Handle(http.GetContext());   // one request at a time: no locking needed
	}

	static void Handle(HttpListenerContext ctx) {
		string script = Path.GetFileName(ctx.Request.Url.AbsolutePath);
		string t = "";
		int status = 200;
		string reply;
		try {
			Dictionary<string, string> f = ReadForm(ctx.Request);
			t = F(f, "t");
			reply = script switch {
				"get.php" => Get(t, f),
				"set.php" => Set(t, f),
				"multi.php" => Multi(t, f),
				"consume_promocode.php" => Promo(f),
				_ => null
			};
			if (reply == null) { status = 404; reply = "unknown " + script + " action " + t; }
			db.Save();
		} catch (Exception e) {
			status = 500;
			reply = e.GetType().Name + ": " + e.Message;
		}
		byte[] body = Encoding.UTF8.GetBytes(reply);
		try {
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = "text/plain; charset=utf-8";
			ctx.Response.ContentLength64 = body.Length;
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		} catch (Exception e) {   // the game went away before the answer
			Console.WriteLine("  reply not delivered: " + e.Message);
		}
		Console.WriteLine(ctx.Request.HttpMethod + " " + script + " action=" + (t == "" ? "-" : t) + " -> " + body.Length + " bytes" + (status != 200 ? " (" + status + ")" : ""));
	}

	// ---------------------------------------------------------------- get.php
	static string Get(string t, Dictionary<string, string> f) {
		User me = db.UserFor(F(f, "fid"));
		switch (t) {
		case "init": {   // ServerDataClass: the events running now (a later one comes once it starts)
			GameEvent running = db.ActiveEvent(Store.Now());
			JArray eventos = new JArray(db.events.Where(e => e == running).Select(e => e.data));
			JObject o = new JObject { ["eventos"] = eventos, ["misiones"] = db.misiones };
			string hc = Store.Hash(db.camino), hi = string.IsNullOrEmpty(db.inter) ? "" : Store.Md5(db.inter);
			if (hc != "" && hc != F(f, "hpath")) o["camino"] = db.camino;
			if (hi != "" && hi != F(f, "hinter")) o["inter"] = db.inter;
			o["he"] = Store.Hash(eventos); o["hc"] = hc; o["hm"] = Store.Hash(db.misiones); o["hi"] = hi;
			return Json(o);
		}
		case "fb_data": {   // ServerDataUpdates
			long now = Store.Now();
			int day = (int)(now / 86400);
			JObject o = new JObject { ["thisTimeCheckin"] = now, ["dailyId"] = day, ["dailyIni"] = day * 86400L, ["dailyEnd"] = (day + 1) * 86400L };
			bool today = me != null && me.paidDay == day;
			o["daily"] = new JArray(db.DailyIds(day).Select(id => new JObject { ["id"] = id, ["inc"] = 0, ["paid"] = today && me.paidMissions.Contains(id) }));
			if (me != null) {
				me.checkin = now;
				o["evento"] = EventState(me, now);
				o["mensajes"] = new JArray(db.messages.Where(m => m.to == me.fid).OrderByDescending(m => m.id).Select(MessageJson));
				// The stored user always goes back: the game takes mensajes only together with usuario
				// (MainMenuController), and replaces its user only for a higher versionNumber. huser is not needed.
				if (me.data != null) o["usuario"] = Store.Parse(me.data);
			}
			return Json(o);
		}
		case "score":          // RankingData: the player and friends on one ranking
			return Json(Ranking(F(f, "rid"), me, me != null, null));
		case "global_score":   // RankingData: everybody; pos is the global position
			return Json(Ranking(F(f, "rid"), me, false, null));
		case "messages": {     // env 1/sent: messages sent, anything else: received
			if (me == null) return Error("no_fid");
			bool sent = F(f, "env") == "1" || F(f, "env") == "sent";
			var list = db.messages.Where(m => sent ? m.from == me.fid : m.to == me.fid).OrderByDescending(m => m.id);
			return Json(new JObject { ["error"] = "0", ["mensajes"] = new JArray(list.Select(MessageJson)) });
		}
		}
		return null;
	}

	// ---------------------------------------------------------------- set.php
	static string Set(string t, Dictionary<string, string> f) {
		User me = db.UserFor(F(f, "fid"));
		if (me == null) return t == "" ? null : Error("no_fid");
		long now = Store.Now();
		switch (t) {
		case "login_fb":   // registers the profile and friends; answers DataFriends
			me.name = F(f, "no"); me.img = F(f, "img"); me.notid = F(f, "notid"); me.lang = F(f, "lang");
			foreach (string fr in F(f, "fr").Split(',', StringSplitOptions.RemoveEmptyEntries)) db.AddFriend(me, fr.Trim());
			return Json(db.Friends(me));
		case "friend":
			db.AddFriend(me, F(f, "fr").Trim());
			return Json(db.Friends(me));
		case "user": {     // keeps the uploaded UserData unless an older version arrives
			JToken user = Store.Parse(F(f, "d"));
			if (user == null) return Error("bad_user");
			int version = (int?)user["versionNumber"] ?? 0;
			if (version < me.version) return Error("old_version");
			me.data = F(f, "d"); me.version = version;
			return Json(new JObject { ["error"] = "0", ["versionNumber"] = version });
		}
		case "diaria_ok": {
			int day = (int)(now / 86400);
			if (!db.DailyIds(day).Contains(F(f, "mid"))) return Error("not_today");
			if (me.paidDay != day) { me.paidDay = day; me.paidMissions.Clear(); }
			if (!me.paidMissions.Contains(F(f, "mid"))) me.paidMissions.Add(F(f, "mid"));
			return Json(new JObject { ["error"] = "0" });
		}
		case "event": {    // sc is the player's running event total; answers RankingData with a rival
			GameEvent ev = db.EventById(F(f, "eid"));
			if (ev == null) return Json(Ranking("", me, true, "no_event"));
			string rid = "evento_" + ev.id;
			SetScore(rid, me.fid, Num(F(f, "sc")));
			JObject r = Ranking(rid, me, true, null);
			JArray rows = (JArray)r["ranking"];
			int mine = rows.ToList().FindIndex(x => (string)x["FacebookID"] == me.fid);
			string rival = mine > 0 ? (string)rows[mine - 1]["FacebookID"] : null;
			Upload last = db.uploads.Where(u => u.fid == rival && !string.IsNullOrEmpty(u.d)).OrderByDescending(u => u.id).FirstOrDefault();
			r["vsMatchData"] = last == null ? null : Store.Parse(last.d);
			r["vsMatchIndex"] = mine > 0 ? mine - 1 : -1;
			return Json(r);
		}
		case "event_take": {   // d = "<best tier>#<claimedMultiReward>"; a tier is paid once
			GameEvent ev = db.EventById(F(f, "eid"));
			string[] d = F(f, "d").Split('#');
			int best = d.Length > 0 && int.TryParse(d[0], out int b) ? b : 0;
			int multi = d.Length > 1 && int.TryParse(d[1], out int m) ? m : 0;
			if (ev == null) return Error("no_event");
			int tiers = ((JArray)ev.data["individualRanking"])?.Count ?? 0;
			string key = ev.id.ToString();
			if (!me.claims.TryGetValue(key, out int[] claim)) me.claims[key] = claim = new int[2];
			if (best < 1 || best > tiers) return Error("bad_tier");
			if (best <= claim[0]) return Error("already_claimed");
			claim[0] = best;
			claim[1] = Math.Max(claim[1], multi);
			return Json(new JObject { ["error"] = "0" });
		}
		case "score": {    // best score per ranking; answers RankingData whose score is the best stored before this one
			string rid = F(f, "rid");
			double before = db.ScoreOf(rid, me.fid);
			SetScore(rid, me.fid, Num(F(f, "sc")));
			AddUpload(me.fid, rid, F(f, "lv"), Num(F(f, "sc")), F(f, "d"), now);
			JObject r = Ranking(rid, me, true, null);
			r["score"] = Number(before);
			return Json(r);
		}
		case "match":
			AddUpload(me.fid, "", F(f, "lv"), 0, F(f, "d"), now);
			return Json(new JObject { ["error"] = "0" });
		case "life":       // one life to one friend
			AddMessage(me.fid, F(f, "rec"), "award", "life", 1, F(f, "tx"), F(f, "d"), now);
			return Json(new JObject { ["error"] = "0" });
		case "ask_life": { // a request to each friend in rec, with the request ids of rcp in the same order
			string[] rec = F(f, "rec").Split(',', StringSplitOptions.RemoveEmptyEntries);
			string[] rcp = F(f, "rcp").Split(',', StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < rec.Length; i++) AddMessage(me.fid, rec[i], "info", "ask_life", 0, F(f, "tx"), i < rcp.Length ? rcp[i] : "", now);
			return Json(new JObject { ["error"] = "0" });
		}
		case "del_message": {
			int removed = db.messages.RemoveAll(m => m.id.ToString() == F(f, "idm") && (m.from == me.fid || m.to == me.fid));
			return removed > 0 ? Json(new JObject { ["error"] = "0" }) : Error("no_message");
		}
		}
		return null;
	}

	// ---------------------------------------------------------------- multi.php (answers MultiplayerVO)
	static string Multi(string t, Dictionary<string, string> f) {
		User me = db.UserFor(F(f, "fid"));
		if (me == null) return t == "" ? null : Vo(1, "no_fid");
		long now = Store.Now();
		MultiMatch match = db.multis.FirstOrDefault(x => x.id.ToString() == F(f, "mid") && (x.p1 == me.fid || x.p2 == me.fid));
		switch (t) {
		case "list":
			return Vo(0, "", db.multis.Where(x => (x.p1 == me.fid || x.p2 == me.fid) && !x.hidden.Contains(me.fid)).OrderByDescending(x => x.id).Select(x => Entry(x, me.fid)));
		case "get_multi": {   // a rival: another player's uploaded match with the level nearest to ni
			int ni = int.TryParse(F(f, "ni"), out int n) ? n : 0;
			Upload u = db.uploads.Where(x => x.fid != me.fid && !string.IsNullOrEmpty(x.d)).OrderBy(x => Math.Abs(x.lv - ni)).ThenByDescending(x => x.id).FirstOrDefault();
			if (u == null) return Vo(1, "no_rival");
			JObject e = new JObject {
				["idMultiplayer"] = "", ["idPlayer1"] = me.fid, ["idPlayer2"] = u.fid, ["state"] = 0, ["tipo"] = "rand_new",
				["partidoId"] = u.id.ToString(), ["partidoDatos"] = Store.Parse(u.d), ["patidoNivel"] = u.lv.ToString(),
				["apuesta"] = 0, ["rival"] = db.Profile(u.fid), ["res1"] = 0, ["res2"] = (int)u.sc, ["reward"] = 0, ["bote"] = 0 };
			return Vo(0, "", new[] { e });
		}
		case "send_friend": { // a friendly match for fid2 to answer
			MultiMatch x = new MultiMatch { id = db.NewId(), kind = "friend", p1 = me.fid, p2 = F(f, "fid2"), ni = F(f, "ni"), r1 = Int(F(f, "r1")), d = F(f, "d"), at = now };
			if (string.IsNullOrEmpty(x.p2)) return Vo(1, "no_rival");
			db.multis.Add(x);
			return Vo(0, "", new[] { Entry(x, me.fid) });
		}
		case "end_multi": {   // the result of a random match against upload pid
			Upload u = db.uploads.FirstOrDefault(x => x.id.ToString() == F(f, "pid"));
			MultiMatch x = new MultiMatch { id = db.NewId(), kind = "rand", p1 = me.fid, p2 = u?.fid ?? "", ni = F(f, "ni"), rnk = F(f, "rnk"), pid = F(f, "pid"),
				r1 = Int(F(f, "r1")), r2 = Int(F(f, "r2")), d = u?.d, state = 1, at = now };
			db.multis.Add(x);
			return Vo(0, "", new[] { Entry(x, me.fid) });
		}
		case "respond_friend":
			if (match == null || match.kind != "friend" || match.p2 != me.fid || match.state != 0) return Vo(1, "no_match");
			match.r2 = Int(F(f, "r2"));
			match.state = 1;
			return Vo(0, "", new[] { Entry(match, me.fid) });
		case "call":          // the received match is being played: it leaves the caller's list
			if (match == null) return Vo(1, "no_match");
			match.hidden.Add(me.fid);
			return Vo(0, "", new[] { Entry(match, me.fid) });
		case "delete":
			if (match == null) return Vo(1, "no_match");
			if (!match.hidden.Contains(me.fid)) match.hidden.Add(me.fid);
			if (match.hidden.Contains(match.p1) && (match.kind == "rand" || match.hidden.Contains(match.p2))) db.multis.Remove(match);
			return Vo(0, "");
		}
		return null;
	}

	// ---------------------------------------------------------------- consume_promocode.php
	// "1#<base64 gift|nonce>#<md5(payload + secret)>" as UIOptions.promoCodeButtonClick checks it; "0#<reason>" otherwise.
	static string Promo(Dictionary<string, string> f) {
		Promo p = db.promos.FirstOrDefault(x => string.Equals(x.code, F(f, "code").Trim(), StringComparison.OrdinalIgnoreCase) && (string.IsNullOrEmpty(x.game) || x.game == F(f, "game")));
		if (p == null) return "0#unknown_code";
		if (p.devices.Contains(F(f, "device"))) return "0#already_used";
		if (p.uses > 0 && p.devices.Count >= p.uses) return "0#used_up";
		p.devices.Add(F(f, "device"));
		string payload = p.gift + "|" + Store.Now();
		return "1#" + Convert.ToBase64String(Encoding.UTF8.GetBytes(payload)) + "#" + Store.Md5(payload + db.promoSecret);
	}

	// ---------------------------------------------------------------- helpers
	/// <summary>RankingData: rows of UserRanking (the player and friends, or everybody), pos in those rows, posGlobal, the player's score.</summary>
	static JObject Ranking(string rid, User me, bool friendsOnly, string error) {
		var all = db.Board(rid);
		var pool = friendsOnly ? all.Where(p => p.Key == me.fid || me.friends.Contains(p.Key)).ToList() : all;
		JArray rows = new JArray(pool.Take(RankingRows).Select((p, i) => {
			JObject row = db.Profile(p.Key);
			row["RankingPosition"] = i + 1;
			row["Result"] = Number(p.Value);
			return row;
		}));
		string fid = me?.fid;
		return new JObject {
			["ranking"] = rows, ["pos"] = pool.FindIndex(p => p.Key == fid) + 1, ["posGlobal"] = all.FindIndex(p => p.Key == fid) + 1,
			["score"] = Number(db.ScoreOf(rid, fid)), ["error"] = error ?? "0", ["error_code"] = error ?? "" };
	}

	/// <summary>ReturnEvent: the cloud event id and the player's DataEvent for the running event; id "0" and no evento when none runs.</summary>
	static JObject EventState(User me, long now) {
		GameEvent ev = db.ActiveEvent(now);
		if (ev == null) return new JObject { ["id"] = "0", ["evento"] = null };
		string rid = "evento_" + ev.id;
		me.claims.TryGetValue(ev.id.ToString(), out int[] claim);
		return new JObject { ["id"] = ev.id.ToString(), ["evento"] = new JObject {
			["id"] = ev.data["IDEvento"], ["IndividualScore"] = db.ScoreOf(rid, me.fid).ToString(CultureInfo.InvariantCulture),
			["posMulti"] = MultiPosition(rid, me.fid), ["iniDate"] = ev.data["StartDate"], ["endDate"] = ev.data["EndDate"],
			["claimedReward"] = claim?[0] ?? 0, ["claimedMultiReward"] = claim?[1] ?? 0 } };
	}

	/// <summary>The player's place among everybody on the event; one past the last when not ranked yet.</summary>
	static int MultiPosition(string rid, string fid) {
		var all = db.Board(rid);
		int i = all.FindIndex(p => p.Key == fid);
		return i >= 0 ? i + 1 : all.Count + 1;
	}

	/// <summary>MultiplayerEntry as the player "me" sees the match.</summary>
	static JObject Entry(MultiMatch x, string me) {
		string tipo = x.kind == "rand" ? "rand_result" : x.state == 0 ? (me == x.p2 ? "friend_pend" : "friend_sent") : "friend_res";
		return new JObject {
			["idMultiplayer"] = x.id.ToString(), ["idPlayer1"] = x.p1, ["idPlayer2"] = x.p2, ["state"] = x.state, ["tipo"] = tipo,
			["partidoId"] = x.pid ?? x.id.ToString(), ["partidoDatos"] = Store.Parse(x.d), ["patidoNivel"] = x.ni, ["apuesta"] = 0,
			["rival"] = db.Profile(me == x.p1 ? x.p2 : x.p1), ["res1"] = x.r1, ["res2"] = Math.Max(x.r2, 0), ["reward"] = 0, ["bote"] = 0 };
	}

	static JObject MessageJson(Message m) {
		return new JObject { ["id"] = m.id, ["tipo"] = m.tipo, ["texto"] = m.texto, ["regalo"] = m.regalo, ["accion"] = m.accion,
			["fechaNum"] = m.at, ["sender"] = db.Profile(m.from), ["fbrequest"] = m.fbrequest };
	}

	static void AddMessage(string from, string to, string tipo, string accion, int regalo, string texto, string fbrequest, long now) {
		if (string.IsNullOrWhiteSpace(to)) return;
		db.messages.Add(new Message { id = db.NewId(), from = from, to = to.Trim(), tipo = tipo, accion = accion, regalo = regalo, texto = texto, fbrequest = fbrequest, at = now });
	}

	static void SetScore(string rid, string fid, double sc) {
		if (!db.scores.TryGetValue(rid, out var board)) db.scores[rid] = board = new Dictionary<string, double>();
		board[fid] = board.TryGetValue(fid, out double old) ? Math.Max(old, sc) : sc;
	}

	/// <summary>Keeps the latest played match of a player per ranking (and per level for t=match).</summary>
	static void AddUpload(string fid, string rid, string lv, double sc, string d, long now) {
		if (string.IsNullOrEmpty(d)) return;
		int level = Int(lv);
		db.uploads.RemoveAll(u => u.fid == fid && u.rid == rid && (rid != "" || u.lv == level));
		db.uploads.Add(new Upload { id = db.NewId(), fid = fid, rid = rid, lv = level, sc = sc, d = d, at = now });
	}

	static string Vo(int error, string code, IEnumerable<JObject> lista = null) {
		return Json(new JObject { ["error"] = error, ["error_code"] = code, ["lista"] = new JArray(lista ?? Enumerable.Empty<JObject>()) });
	}

	static string Error(string code) { return Json(new JObject { ["error"] = "1", ["error_code"] = code }); }
	static string Json(JToken o) { return o.ToString(Formatting.None); }
	static string F(Dictionary<string, string> f, string key) { return f.TryGetValue(key, out string v) && v != null ? v : ""; }
	static int Int(string s) { return (int)Num(s); }

	/// <summary>Numbers as the game writes them (int, or a double in the invariant or the current culture).</summary>
	static double Num(string s) {
		if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double v)) return v;
		return double.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out v) ? v : 0;
	}

	/// <summary>Whole numbers go out as JSON integers, so an int field on the game's side reads them too.</summary>
	static JToken Number(double v) { return v == Math.Floor(v) && Math.Abs(v) < 1e15 ? new JValue((long)v) : new JValue(v); }

	/// <summary>The posted fields: url-encoded or multipart form, plus the query string.</summary>
	static Dictionary<string, string> ReadForm(HttpListenerRequest req) {
		Dictionary<string, string> f = new Dictionary<string, string>();
		foreach (string k in req.QueryString.AllKeys) if (k != null) f[k] = req.QueryString[k];
		if (!req.HasEntityBody) return f;
		string body;
		using (StreamReader r = new StreamReader(req.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
		string type = req.ContentType ?? "";
		if (type.StartsWith("multipart/form-data")) {
			string boundary = "--" + type.Substring(type.IndexOf("boundary=") + 9).Trim('"');
			foreach (string part in body.Split(boundary)) {
				int split = part.IndexOf("\r\n\r\n");
				int name = part.IndexOf("name=\"");
				if (split < 0 || name < 0 || name > split) continue;
				string key = part.Substring(name + 6, part.IndexOf('"', name + 6) - name - 6);
				string value = part.Substring(split + 4);
				f[key] = value.EndsWith("\r\n") ? value.Substring(0, value.Length - 2) : value;
			}
		} else {
			foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
				int eq = pair.IndexOf('=');
				string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
				f[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
			}
		}
		return f;
	}
}
