// Stand-in for the Facebook Unity SDK 6.x (FB, FBResult, FacebookDelegate, Facebook.HttpMethod): logs in as a local test user and answers the Graph calls from its own small store (FacebookStore), calling back on the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HeadlessUnity;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Facebook {
	public enum HttpMethod { GET, POST, DELETE }
}

namespace Facebook.MiniJSON {
	// The SDK's JSON namespace: the game imports it and uses nothing from it.
	internal static class NamespaceAnchor { }
}

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isUnityShown);
public delegate void FacebookDelegate(FBResult result);

public class FBResult {
	public FBResult(string text, string error = null) { Text = text; Error = error; }
	/// <summary>The reply body (JSON); on a failed call the Graph error body.</summary>
	public string Text { get; private set; }
	/// <summary>Null on success, else the error message.</summary>
	public string Error { get; private set; }
}

public static class FB {
	static bool initialized;

	public static string AppId { get { return FacebookStore.AppId; } }
	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get { return IsLoggedIn ? FacebookStore.Me.id : string.Empty; } }
	public static string AccessToken { get { return IsLoggedIn ? "local-token-" + UserId : string.Empty; } }

	/// <summary>The SDK keeps its login in the app's prefs (beside persistentDataPath), so a login lasts until Logout, across launches.</summary>
	static string SessionFile { get { return Path.Combine(Path.GetDirectoryName(Application.persistentDataPath), "facebook_session"); } }

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null) {
		initialized = true;
		IsLoggedIn = File.Exists(SessionFile);
		Debug.Log("[FB] Init app " + AppId + (IsLoggedIn ? ", session of " + UserId + " restored" : ""));
		if (onInitComplete != null) Host.AtNextFrame(() => onInitComplete());
	}

	/// <summary>The login dialog: the local test user accepts.</summary>
	public static void Login(string scope = "", FacebookDelegate callback = null) {
		if (!initialized) { Answer(callback, "FB.Init() has not been called", null); return; }
		IsLoggedIn = true;
		File.WriteAllText(SessionFile, UserId);
		Debug.Log("[FB] Login (" + scope + ") as " + UserId + " " + FacebookStore.Me.name);
		Answer(callback, null, new JObject { ["is_logged_in"] = true, ["user_id"] = UserId, ["access_token"] = AccessToken, ["granted_scopes"] = scope });
	}

	public static void Logout() {
		Debug.Log("[FB] Logout " + UserId);
		IsLoggedIn = false;
		if (File.Exists(SessionFile)) File.Delete(SessionFile);
	}

	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null) {
		string error;
		JToken reply = IsLoggedIn ? FacebookStore.Graph(query, method, formData, out error)
			: FacebookStore.Fail("An active access token must be used to query information about the current user.", 2500, out error);
		string text = reply.ToString(Newtonsoft.Json.Formatting.None);
		Debug.Log("[FB] API " + method + " " + query + " -> " + (error != null ? "error: " + error : text.Length + " bytes"));
		if (callback != null) Host.AtNextFrame(() => callback(new FBResult(text, error)));
	}

	/// <summary>The request dialog: sent to the given ids, or else to the friends the local user picks (all allowed, up to maxRecipients); with none to pick it is cancelled.</summary>
	public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null,
		int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null) {
		if (!IsLoggedIn) { Answer(callback, "Not logged in", null); return; }
		string[] recipients = to != null && to.Length > 0 ? to
			: FacebookStore.Friends.Select(f => f.id).Where(id => excludeIds == null || !excludeIds.Contains(id))
				.Take(maxRecipients ?? int.MaxValue).ToArray();
		if (recipients.Length == 0) {
			Debug.Log("[FB] AppRequest '" + title + "' (" + data + ") -> cancelled, no friend to pick");
			Answer(callback, null, new JObject { ["cancelled"] = true });
			return;
		}
		string id = FacebookStore.SendRequest(recipients, message, data, title);
		Debug.Log("[FB] AppRequest '" + title + "' (" + data + ") to " + string.Join(",", recipients) + " -> request " + id);
		Answer(callback, null, new JObject { ["request"] = id, ["to"] = new JArray(recipients) });
	}

	/// <summary>The share dialog: the local user posts it to their own feed.</summary>
	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "",
		string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "",
		Dictionary<string, string[]> properties = null, FacebookDelegate callback = null) {
		if (!IsLoggedIn) { Answer(callback, "Not logged in", null); return; }
		string id = FacebookStore.Post(string.IsNullOrEmpty(toId) ? UserId : toId, link, linkName, linkCaption);
		Debug.Log("[FB] Feed '" + linkName + "' " + link + " -> post " + id);
		Answer(callback, null, new JObject { ["post_id"] = id });
	}

	static void Answer(FacebookDelegate callback, string error, JToken reply) {
		string text = reply != null ? reply.ToString(Newtonsoft.Json.Formatting.None) : new JObject { ["error"] = new JObject { ["message"] = error } }.ToString(Newtonsoft.Json.Formatting.None);
		if (error != null) Debug.Log("[FB] error: " + error);
		if (callback != null) Host.AtNextFrame(() => callback(new FBResult(text, error)));
	}
}
