// Stand-in for the Facebook Graph API behind FB.API (Facebook service): the local test user's small store (friends, app requests, posts, scores, achievements) and the Graph answers built from it.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace HeadlessUnity {

	public static class FacebookStore {
		public class Person {
			public readonly string id, first_name, last_name;
			public Person(string id, string first, string last) { this.id = id; first_name = first; last_name = last; }
			public string name { get { return first_name + " " + last_name; } }
		}
		/// <summary>One app request to one recipient; its Graph id is "requestId_recipientId".</summary>
		public class Request {
			public string id, from, to, message, data, title;
			public DateTime created;
			public string GraphId { get { return id + "_" + to; } }
		}
		public class Achievement {
			public string id, title, description, url, image;
			public int points;
		}

		public const string AppId = "100000000000000";
		public static readonly Person Me = new Person("100000000000001", "Pat", "Tester");
		public static readonly List<Person> Friends = new List<Person> {
			new Person("100000000000002", "Alex", "Rivera"),
			new Person("100000000000003", "Sam", "Okafor"),
			new Person("100000000000004", "Jordan", "Lee"),
			new Person("100000000000005", "Robin", "Moreau"),
		};
		/// <summary>Each user's score in this app (the Scores API keeps one per user).</summary>
		public static readonly Dictionary<string, int> Scores = new Dictionary<string, int> {
			{ "100000000000002", 340 }, { "100000000000003", 120 }, { "100000000000004", 55 },
		};
		/// <summary>Requests sent and received; one friend has asked the local user for a life.</summary>
		public static readonly List<Request> Requests = new List<Request> {
			new Request { id = "300000000000001", from = "100000000000002", to = "100000000000001", message = "Can you send me a life?", data = "ask_for_lives", title = "New life", created = DateTime.UtcNow },
		};
		/// <summary>The app's achievement definitions.</summary>
		public static readonly List<Achievement> Achievements = new List<Achievement> {
			new Achievement { id = "200000000000001", title = "First basket", description = "Score your first basket.", url = "https://apps.facebook.com/" + AppId + "/achievements/first_basket.html", image = "https://apps.facebook.com/" + AppId + "/achievements/first_basket.png", points = 10 },
			new Achievement { id = "200000000000002", title = "Sharpshooter", description = "Score ten baskets in a row.", url = "https://apps.facebook.com/" + AppId + "/achievements/sharpshooter.html", image = "https://apps.facebook.com/" + AppId + "/achievements/sharpshooter.png", points = 50 },
		};
		/// <summary>The local user's earned achievements: definition id to the id of the achievement instance.</summary>
		public static readonly Dictionary<string, string> Earned = new Dictionary<string, string>();
		public static readonly List<string> Posts = new List<string>();
		static long nextId = 400000000000001;

		static string NewId() { return (nextId++).ToString(); }

		public static Person Find(string id) { return id == Me.id ? Me : Friends.FirstOrDefault(f => f.id == id); }

		internal static string SendRequest(string[] to, string message, string data, string title) {
			string id = NewId();
			foreach (string t in to)
				Requests.Add(new Request { id = id, from = Me.id, to = t, message = message, data = data, title = title, created = DateTime.UtcNow });
			return id;
		}

		internal static string Post(string toId, string link, string name, string caption) {
			string id = toId + "_" + NewId();
			Posts.Add(id + " " + name + " " + caption + " " + link);
			return id;
		}

		internal static JToken Fail(string message, int code, out string error) {
			error = message;
			return new JObject { ["error"] = new JObject { ["message"] = message, ["type"] = "OAuthException", ["code"] = code } };
		}

		static JObject User(Person p) { return new JObject { ["id"] = p.id, ["name"] = p.name }; }
		static JObject App() { return new JObject { ["id"] = AppId, ["name"] = "Local test app" }; }
		static JObject Data(IEnumerable<JToken> items) { return new JObject { ["data"] = new JArray(items) }; }
		static JObject Success() { return new JObject { ["success"] = true }; }

		/// <summary>Answers a Graph query ("/me?fields=...", "{user}/scores", "{app}/achievements", "{request id}") from the store.</summary>
		internal static JToken Graph(string query, Facebook.HttpMethod method, Dictionary<string, string> form, out string error) {
			error = null;
			string path = query.TrimStart('/');
			string fields = "id,name";
			int q = path.IndexOf('?');
			if (q >= 0) {
				foreach (string pair in path.Substring(q + 1).Split('&'))
					if (pair.StartsWith("fields=")) fields = Uri.UnescapeDataString(pair.Substring(7));
				path = path.Substring(0, q);
			}
			string[] parts = path.Split('/');
			string node = parts[0] == "me" ? Me.id : parts[0];
			string edge = parts.Length > 1 ? parts[1] : null;
			string value;
			Person user = Find(node);

			if (node == AppId && method == Facebook.HttpMethod.GET) {
				if (edge == "achievements") return Data(Achievements.Select(a => (JToken)new JObject {
					["id"] = a.id, ["title"] = a.title, ["url"] = a.url, ["description"] = a.description, ["type"] = "game.achievement",
					["image"] = new JArray(new JObject { ["url"] = a.image, ["width"] = 50, ["height"] = 50 }),
					["data"] = new JObject { ["points"] = a.points } }));
				if (edge == "scores") return Data(Scores.Where(s => Find(s.Key) != null).OrderByDescending(s => s.Value)
					.Select(s => (JToken)new JObject { ["user"] = User(Find(s.Key)), ["score"] = s.Value, ["application"] = App() }));
			}
			if (user != null && edge == null && method == Facebook.HttpMethod.GET) {
				JObject o = new JObject();
				foreach (string f in fields.Split(',')) {
					switch (f.Trim()) {
					case "id": o["id"] = user.id; break;
					case "name": o["name"] = user.name; break;
					case "first_name": o["first_name"] = user.first_name; break;
					case "last_name": o["last_name"] = user.last_name; break;
					case "picture": o["picture"] = new JObject { ["data"] = new JObject { ["url"] = "https://graph.facebook.com/" + user.id + "/picture", ["is_silhouette"] = false } }; break;
					case "friends":
						if (user == Me) o["friends"] = new JObject { ["data"] = new JArray(Friends.Select(User)), ["summary"] = new JObject { ["total_count"] = Friends.Count } };
						break;
					// Only these six fields are known here; any other field gives error #100, even
					// ones the Graph API User node has, such as email, which the Graph API returns
					// when the token's permissions allow it.
					default: return Fail("(#100) Tried accessing nonexisting field (" + f + ") on node type (User)", 100, out error);
					}
				}
				return o;
			}
			if (user != null && edge == "apprequests" && method == Facebook.HttpMethod.GET)
				return Data(Requests.Where(r => r.to == user.id && Find(r.from) != null).Select(r => (JToken)new JObject {
					["id"] = r.GraphId, ["application"] = App(), ["to"] = User(user), ["from"] = User(Find(r.from)),
					["message"] = r.message, ["data"] = r.data, ["created_time"] = r.created.ToString("yyyy-MM-dd'T'HH:mm:ss+0000") }));
			if (user == Me && edge == "achievements") {
				if (method == Facebook.HttpMethod.GET)
					return Data(Earned.Select(e => Achievements.First(a => a.id == e.Key)).Select(a => (JToken)new JObject {
						["id"] = Earned[a.id], ["from"] = User(Me), ["application"] = App(), ["type"] = "games.achieves",
						["data"] = new JObject { ["achievement"] = new JObject { ["id"] = a.id, ["url"] = a.url, ["type"] = "game.achievement", ["title"] = a.title } },
						["likes"] = new JObject { ["data"] = new JArray(), ["count"] = 0 },
						["comments"] = new JObject { ["data"] = new JArray(), ["count"] = 0 } }));
				// The Graph API takes the achievement's URL in the "achievement" field; this stub
				// matches either that URL or the definition id.
				if (method == Facebook.HttpMethod.POST && form != null && form.TryGetValue("achievement", out value)) {
					Achievement a = Achievements.FirstOrDefault(x => x.id == value || x.url == value);
					if (a == null) return Fail("(#3502) Object at achievement URL is not of type game.achievement", 3502, out error);
					if (Earned.ContainsKey(a.id)) return Fail("(#3501) User is already associated to the game.achievement object", 3501, out error);
					Earned[a.id] = NewId();
					return new JObject { ["id"] = Earned[a.id] };
				}
			}
			if (user != null && edge == "scores") {
				int score;
				if (method == Facebook.HttpMethod.GET)
					return Data(Scores.Where(s => s.Key == user.id).Select(s => (JToken)new JObject { ["user"] = User(user), ["score"] = s.Value, ["application"] = App() }));
				if (method == Facebook.HttpMethod.POST && user == Me && form != null && form.TryGetValue("score", out value) && int.TryParse(value, out score)) {
					Scores[Me.id] = score;
					return Success();
				}
			}
			if (user == null && edge == null && method == Facebook.HttpMethod.DELETE) {
				int removed = Requests.RemoveAll(r => r.to == Me.id && (r.GraphId == node || r.id == node));
				if (removed > 0) return Success();
			}
			return Fail("(#803) Unsupported " + method + " request: /" + path, 803, out error);
		}
	}
}
