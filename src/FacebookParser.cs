/*
 * Turns Graph API JSON replies into state on the FacebookCore singleton, and caches the raw reply
 * text in PlayerPrefs so it can be parsed again on the next launch. Each parser decodes with
 * fastJSON's JsonParser and then writes straight into the shared instance's me, requests,
 * achievements or scores. ParseFBAchievements must fill the achievements dictionary before
 * ParseMYAchievements can mark anything. It starts that second step itself through
 * loadMYAchievements when the dictionary is not empty.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using fastJSON;

public class FacebookParser {
	
    /// <summary>
    /// 解析自己信息
    /// </summary>
	public static bool ParseMe(string text)
	{
		bool success = false;
		// The decode result is cast to a dictionary before success is checked, so the top-level
		// value is expected to be a JSON object.
		var jsonDict = (Dictionary<string, object>)JsonParser.JsonDecode(text, ref success);
		
		if (!success)
			return false;
		
		// Only a reply with both id and first_name replaces the cached one.
		if (jsonDict.ContainsKey ("id") && jsonDict.ContainsKey ("first_name")) {
			// Preload replays this text through ParseMe at startup, so the profile and friends are
			// filled in before a live reply arrives.
			UnityEngine.PlayerPrefs.SetString("Social_FacebookMeCache", text);
			UnityEngine.PlayerPrefs.Save();
		}
		
		
		if (jsonDict.ContainsKey ("id"))
			FacebookCore.GetInstance ().me.id = (string)jsonDict ["id"];
		
		if (jsonDict.ContainsKey ("first_name"))
			FacebookCore.GetInstance ().me.name = (string)jsonDict ["first_name"];
		
		// Friends come from the nested friends.data array, and entries missing id or name are
		// skipped.
		if (jsonDict.ContainsKey ("friends")) {
			var friendDict	= (Dictionary<string, object>)jsonDict ["friends"];
			var data 		= (ArrayList)friendDict ["data"];
			for (int i = 0; i < data.Count; i++) {
				var f = (Dictionary<string, object>)data[i];
				if (f.ContainsKey ("id") && f.ContainsKey ("name")) {
					// A friend is appended only when me.friends already exists and its Contains
					// check finds no equal entry, so the list's equality rule decides whether a
					// repeated reply adds duplicates.
					FBprofile friend = new FBprofile(true);
					friend.id		= (string)f["id"];
					friend.name 	= (string)f["name"];
                    friend.picture = "https://graph.facebook.com/" + friend.id + "/picture?width=100&height=100";
                    //前面没有获得我的好友列表的话，可以在这里设置
                    if (FacebookCore.GetInstance().me.friends != null && !FacebookCore.GetInstance().me.friends.Contains(friend))
                        FacebookCore.GetInstance().me.friends.Add(friend);
                }
			}
		}
		
		// For example, {"id":"7"} sets me.id but is not cached and returns false, which
		// LoadFacebookMe reports to its callback as a failure.
		if (jsonDict.ContainsKey ("id") && jsonDict.ContainsKey ("first_name"))
			return true;
		else 
			return false;
	}
    /// <summary>
    /// facebook 请求
    /// </summary>
    /// <param name="text">Text.</param>
    public static void ParseRequests(string text) {		
		bool success = false;
        var jsonDict = (Dictionary<string, object>)JsonParser.JsonDecode(text, ref success);
		if (success)
        {
			if (!jsonDict.ContainsKey("data"))
                return;

            var data = (ArrayList)jsonDict ["data"];
			// The list is cleared only after a successful decode that has a data array, so a
			// malformed reply keeps the previous requests.
			FacebookCore.GetInstance().requests.Clear ();
			for (int i = 0; i < data.Count; i++) {
                if (data[i] == null)
                    continue;
                FBrequest request = new FBrequest ();
				var d = (Dictionary<string, object>)data[i];
				if (d.ContainsKey ("id"))
					request.id = (string)d["id"];
				if (d.ContainsKey ("data"))
					request.type = (string)d["data"];
				if (d.ContainsKey ("created_time"))
					request.when = (string)d["created_time"];
				if (d.ContainsKey ("from")) {
					var from = (Dictionary<string, object>)d["from"];
					request.from_id = (string)from["id"];
					request.from_name = SocialUtil.DecodeHtmlChars((string)from["name"]);
                    request.picture = "https://graph.facebook.com/" + request.from_id + "/picture?width=100&height=100";
                    // Only requests carrying a from object are added, and the rest are built and
                    // dropped.
                    FacebookCore.GetInstance().requests.Add(request);
				}
			}
		}
	}

    /// <summary>
    /// facebook 成就列表
    /// </summary>
    public static void ParseFBAchievements(string text)
	{
		bool success = false;
		var jsonDict = (Dictionary<string, object>)JsonParser.JsonDecode(text, ref success);
		var data = (ArrayList)jsonDict["data"];
		int len = data.Count;
		// The dictionary is rebuilt from scratch and keyed by id, so a repeated id keeps the last
		// entry.
		FacebookCore.GetInstance ().achievements.Clear();
		for (int i = 0; i < len; i++) {
			var d = (Dictionary<string, object>)data[i];            
            string id = (string)d["id"];
			var d2 = (Dictionary<string, object>)d["data"];
			
			// Only the first image's url is kept, and points come from the nested data object.
			var images = (ArrayList)d["image"]; 
			var firstImage = (Dictionary<string, object>)images[0];
			FacebookCore.GetInstance().achievements[id] = new FBlogro(id,
			                                                d["title"].ToString(),
			                                                d["url"].ToString(),
			                                                d["description"].ToString(),
			                                                firstImage["url"].ToString(),
			                                                d2["points"].ToString());	
		}
		// The raw catalogue is cached for Preload. Then loadMYAchievements replays the cached user
		// achievements and, when logged in, requests fresh ones.
		UnityEngine.PlayerPrefs.SetString("loadAchievements",text);
		UnityEngine.PlayerPrefs.Save();
		if(FacebookCore.GetInstance().achievements.Count > 0)
			FacebookCore.GetInstance().loadMYAchievements();
	}
    /// <summary>
    /// 用户成就列表
    /// </summary>
    /// <returns><c>true</c>, if m y achievements was parsed, <c>false</c> otherwise.</returns>
    /// <param name="text">Text.</param>
    public static bool ParseMYAchievements(string text)
	{
		bool success = false;
		var jsonDict = (Dictionary<string, object>)JsonParser.JsonDecode(text, ref success);
		if (!success)
			return false;
				
		var data = (ArrayList)jsonDict["data"];
		int len = data.Count;
		
		if(data.Count > 0)
		{
			for (int i = 0; i < len; i++) {
				var d = (Dictionary<string, object>)data[i];
				var state = d.ContainsKey("data") ? (Dictionary<string, object>)d["data"] : null;
				// Two reply shapes are handled: the achievement nested under data, or at the
				// entry's top level.
				Dictionary<string, object> achieveData;
				if(state != null) // next time you open the game
					achieveData= (Dictionary<string, object>)state["achievement"];
				else // first time you open the game
					achieveData = (Dictionary<string, object>)d["achievement"];
				
				var likes = (Dictionary<string, object>)d["likes"];
				var comments = (Dictionary<string, object>)d["comments"];
				
				if(achieveData != null)
				{
					string achievementId = achieveData["id"].ToString();
					
					// Only achievements already in the catalogue are marked, so nothing matches
					// until ParseFBAchievements has run; achieve receives the entry id plus the
					// like and comment counts as strings.
					if(FacebookCore.GetInstance().achievements.ContainsKey(achievementId))
					{
						FacebookCore.GetInstance().achievements[achievementId].achieve(d["id"].ToString(),likes["count"].ToString(),comments["count"].ToString());
					}//achievements
				}//if(achieveData != null)
			}//for

			UnityEngine.PlayerPrefs.SetString("loadMYAchievements",text);
		}
		else
		{
			// An empty list is stored as an empty string, which loadMYAchievements treats as
			// nothing to replay.
			UnityEngine.PlayerPrefs.SetString("loadMYAchievements",string.Empty);
		}//if(data.Count > 0)
		
		UnityEngine.PlayerPrefs.Save();
		return true;
	}
	
	/// <summary>
	/// top scores
	/// </summary>
	public static bool ParseTopScores(string text)
	{
		bool success = false;
		var jsonDict = (Dictionary<string, object>)JsonParser.JsonDecode(text, ref success);
		if (!success)
			return false;		
		var data = (ArrayList)jsonDict["data"];
		int len = data.Count;
		
		// Scores are replaced wholesale and keep the reply's order.
		FacebookCore.GetInstance().scores.Clear();
		
		for (int i = 0; i < len; i++) {
			var entry = (Dictionary<string, object>)data[i];	
			var enuser = (Dictionary<string, object>)entry["user"];			
			string userId = enuser["id"].ToString();
			// Names are passed through DecodeHtmlChars, while the score stays in its string form.
			string userName = SocialUtil.DecodeHtmlChars(enuser["name"].ToString());
			string userScore = entry["score"].ToString();
			
			FacebookCore.GetInstance().scores.Add( FBprofile.FBfriend(userId,userName,userScore, -1));
		}
		UnityEngine.PlayerPrefs.SetString("loadTopScores",text);
		UnityEngine.PlayerPrefs.Save();
		return true;
	}

	
	
}
