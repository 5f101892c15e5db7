/*
 * Static request builders for the game server: each method fills a Dictionary of form arguments,
 * with "t" naming the operation, and posts it through God.connection.postUrl to get.php, set.php
 * or multi.php under Connection.swipe2Url, passing the caller's callback along. The player's
 * FacebookID is sent as fid only when isCloudConnected is true. The calls posting to get.php,
 * along with getMultiMatch and getMultiList, still post without fid. Every call to set.php, and
 * every other multi.php call, posts nothing when not connected, so its callback is not invoked
 * then.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ServerData {
	
	// GENERAL
	public static void getInitData(Connection.GeneralCallback callback) {
		// Sends hashes of the local user and of the arcade, missions and interstitial data instead
		// of the data itself; fid and huser are added only when connected, while the other hashes
		// go out in every case.
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("t", "init");

		if(isCloudConnected()) {
			args.Add("fid", God.usuari.Perfil.FacebookID);
			args.Add("huser", Connection.Md5Sum(God.gameStates.GetAsString(God.usuari)));
		}

		args.Add("hpath", God.gameStates.getArcadeHash());
		args.Add("hmissions", God.gameStates.getMisionsHash());
		args.Add("hevents", string.Empty);
		args.Add("hinter", God.gameStates.getInterstitialsHash());

		God.connection.postUrl(Connection.swipe2Url+"get.php", args, callback);
	}

	public static void getDailyData(Connection.GeneralCallback callback) {
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("t", "fb_data");

		if(isCloudConnected()) {
			args.Add("fid", God.usuari.Perfil.FacebookID);
			args.Add("huser", Connection.Md5Sum(God.gameStates.GetAsString(God.usuari)));
		}
		// Unlike getInitData, this event hash is computed over an empty string rather than over
		// any local state, so it is the same on every call.
		args.Add("hevent", Connection.Md5Sum(string.Empty));
		
		God.connection.postUrl(Connection.swipe2Url+"get.php", args, callback);
	}


	
	/// <summary>
	/// The same t value "score" is used by sendScore, but there against set.php; here it goes to
	/// get.php and reads a ranking.
	/// </summary>
	public static void getRanking(string ranking_id, Connection.GeneralCallback callback) {
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("t", "score");
		
		if(isCloudConnected()) {
			args.Add("fid", God.usuari.Perfil.FacebookID);
		}
		args.Add("rid", ranking_id);
		// Logs the id sent, or nothing before the colon when not connected, together with the
		// ranking id.
		Debug.Log((isCloudConnected() ? God.usuari.Perfil.FacebookID : string.Empty)+": "+ranking_id);
		God.connection.postUrl(Connection.swipe2Url+"get.php", args, callback);
	}

	public static void getFullRanking(string ranking_id, Connection.GeneralCallback callback) {
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("t", "global_score");
		
		if(isCloudConnected()) {
			args.Add("fid", God.usuari.Perfil.FacebookID);
		}
		args.Add("rid", ranking_id);
		
		God.connection.postUrl(Connection.swipe2Url+"get.php", args, callback);
	}

	public static void getMessages(string direction, Connection.GeneralCallback callback) {
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("t", "messages");
		
		if(isCloudConnected()) {
			args.Add("fid", God.usuari.Perfil.FacebookID);
		}
		// direction is passed through unchanged as env; this method does not check its value.
		args.Add("env", direction);
		
		God.connection.postUrl(Connection.swipe2Url+"get.php", args, callback);
	}

	//MULTIPLAYER
	public static void getMultiMatch(string level, string playerRank, Connection.GeneralCallback callback) {
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("t", "get_multi");
		
		if(isCloudConnected()) {
			args.Add("fid", God.usuari.Perfil.FacebookID);
		}
		args.Add("ni", level);
		args.Add("rnk", playerRank); //BRONZE SILVER GOLD ALL
		
		God.connection.postUrl(Connection.swipe2Url+"multi.php", args, callback);
	}

	/// <summary>
	/// Without a connection this posts with only t set.
	/// </summary>
	public static void getMultiList(Connection.GeneralCallback callback) {
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("t", "list");
		
		if(isCloudConnected()) {
			args.Add("fid", God.usuari.Perfil.FacebookID);
		}
		
		God.connection.postUrl(Connection.swipe2Url+"multi.php", args, callback);
	}
	
	//SETS

	public static void setNewUser(Connection.GeneralCallback callback) {
		// Nothing is posted, and callback is not called, when not connected or when the profile
		// and friend list match what the last successful post sent.
		if(isCloudConnected()) {
			string fids = string.Empty;
			// Each id is followed by a comma, so friends a and b give "a,b," and an empty list
			// gives an empty string.
			foreach( string  s in  God.facebookSwipe.GetFriendIDList()){
				fids = fids+s+",";
			}
			
			// This fingerprint joins only the id, name, image and friend list; a change to
			// NotificationsID or language alone leaves it equal to the stored value, so no post is
			// made for it.
			string user = God.usuari.Perfil.FacebookID + God.usuari.Perfil.NamePlayer + God.usuari.Perfil.Image + fids;
			string olduserdevice = PlayerPrefsEncrypted.GetString("user_facebook_device", string.Empty);
			if(user != olduserdevice) {			
				Dictionary<string, string> args = new Dictionary<string, string>();
				args.Add("t", "login_fb");
				args.Add("fid", God.usuari.Perfil.FacebookID);
				args.Add("no", God.usuari.Perfil.NamePlayer);
				args.Add("img", God.usuari.Perfil.Image);
				args.Add("notid", God.usuari.Perfil.NotificationsID);
				args.Add("fr", fids);
				args.Add("lang", LocaleManager.currentLanguage);
				
				// What was sent is kept only once the server has it, so a failed post is sent again
				// at the next login.
				God.connection.postUrl(Connection.swipe2Url+"set.php", args, delegate(string data, bool success) {
					if(success) PlayerPrefsEncrypted.SetString("user_facebook_device", user);
					// callback is optional here: a null one is skipped after the stored
					// fingerprint is updated.
					if(callback != null) callback(data, success);
				});
			}
		}
	}

	public static void updateUserData(Connection.GeneralCallback callback) {
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("t", "user");

		if(isCloudConnected()) {
			// versionNumber is raised before serialization so the sent data carries the new
			// number; it is raised even if the post later fails.
			++God.usuari.versionNumber;
			// Both forceCurrencyLegal calls run before GetAsString, so whatever they change on the
			// user is part of the data sent.
			God.store.forceCurrencyLegal(false);
			God.store.forceCurrencyLegal(true);
			string userData = God.gameStates.GetAsString(God.usuari);
			args.Add("fid", God.usuari.Perfil.FacebookID);
			args.Add("d", userData);

			God.connection.postUrl(Connection.swipe2Url+"set.php", args, callback);
		}
	}

	public static void achieveDailyMission(string missionId, Connection.GeneralCallback callback) {
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("t", "diaria_ok");
		
		if(isCloudConnected()) {
			args.Add("fid", God.usuari.Perfil.FacebookID);
			args.Add("mid", missionId);
			God.connection.postUrl(Connection.swipe2Url+"set.php", args, callback);
		}
	}

	public static void sendEventScore(string eventId, string score, Connection.GeneralCallback callback) {
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("t", "event");
		
		if(isCloudConnected()) {
			args.Add("fid", God.usuari.Perfil.FacebookID);
			args.Add("eid", eventId);
			args.Add("sc", score);
			
			God.connection.postUrl(Connection.swipe2Url+"set.php", args, callback);
		}
	}

	/// <summary>
	/// jsonData is posted as d unchanged; no parsing or checking happens here.
	/// </summary>
	public static void getEventPrize(string eventId, string jsonData, Connection.GeneralCallback callback) {
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("t", "event_take");
		
		if(isCloudConnected()) {
			args.Add("fid", God.usuari.Perfil.FacebookID);
			args.Add("eid", eventId);
			args.Add("d", jsonData);
			
			God.connection.postUrl(Connection.swipe2Url+"set.php", args, callback);
		}
	}

	/// <summary>
	/// Every value is sent as a string, so the caller formats score and level before calling.
	/// </summary>
	public static void sendScore(string ranking, string score, string level, string jsonData, Connection.GeneralCallback callback) {
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("t", "score");
		
		if(isCloudConnected()) {
			args.Add("fid", God.usuari.Perfil.FacebookID);
			args.Add("rid", ranking);
			args.Add("sc", score);
			args.Add("lv", level);
			args.Add("d", jsonData);
			
			God.connection.postUrl(Connection.swipe2Url+"set.php", args, callback);
		}
	}

	public static void sendLife(string destiny, string message, string data, Connection.GeneralCallback callback) {
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("t", "life");
		
		if(isCloudConnected()) {
			args.Add("fid", God.usuari.Perfil.FacebookID);
			args.Add("rec", destiny);
			args.Add("tx", message);
			args.Add("d", data);
			
			God.connection.postUrl(Connection.swipe2Url+"set.php", args, callback);
		}
	}

	/// <summary>
	/// destinies and receipts are passed through as given, as rec and rcp; any joining of several
	/// recipients into one string is up to the caller.
	/// </summary>
	public static void askForLife(string destinies, string message, string receipts, Connection.GeneralCallback callback) {
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("t", "ask_life");
		
		if(isCloudConnected()) {
			args.Add("fid", God.usuari.Perfil.FacebookID);
			args.Add("rec", destinies);
			args.Add("tx", message);
			args.Add("rcp", receipts);
			
			God.connection.postUrl(Connection.swipe2Url+"set.php", args, callback);
		}
	}

	//borrar un mensaje enviado por una peticion de vida que no se ha hecho accepted
	public static void deleteMessage(string idm, Connection.GeneralCallback callback) {
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("t", "del_message");
		
		if(isCloudConnected()) {
			args.Add("fid", God.usuari.Perfil.FacebookID);
			args.Add("idm", idm);
			
			God.connection.postUrl(Connection.swipe2Url+"set.php", args, callback);
		}
	}

	//Set if we have a new friend
	public static void sendFriend(string newFriend, Connection.GeneralCallback callback) {
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("t", "friend");
		
		if(isCloudConnected()) {
			args.Add("fid", God.usuari.Perfil.FacebookID);
			args.Add("fr", newFriend);
			
			God.connection.postUrl(Connection.swipe2Url+"set.php", args, callback);
		}
	}

	public static void sendMatch(string level, string jsonData, Connection.GeneralCallback callback) {
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("t", "match");
		
		if(isCloudConnected()) {
			args.Add("fid", God.usuari.Perfil.FacebookID);
			args.Add("lv", level);
			args.Add("d", jsonData);
			
			God.connection.postUrl(Connection.swipe2Url+"set.php", args, callback);
		}
	}

	//MULTIPLAYER
	
	//enviar la puntuacion y nivel de una partida en la que elijo play con friends, para ser jugada por el otro usuario
	public static void newMatchFriend(string friend_id, string nivel, string score, string jsonData, Connection.GeneralCallback callback) {
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("t", "send_friend");
		
		if(isCloudConnected()) {
			args.Add("fid", God.usuari.Perfil.FacebookID);
			args.Add("fid2", friend_id);
			args.Add("ni", nivel);
			// The sender's score goes as r1, matching respondFriendMatch, which sends the
			// responder's result as r2.
			args.Add("r1", score);
			args.Add("d", jsonData);
				
			God.connection.postUrl(Connection.swipe2Url+"multi.php", args, callback);
		}	
	}

	/// <summary>
	/// Both results are sent by this client, r1 for its own and r2 for the other player's, together
	/// with matchId as pid.
	/// </summary>
	public static void sendMultiChallenge(string nivel, string playerRank, string matchId, string myResult, string otherResult, Connection.GeneralCallback callback) {
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("t", "end_multi");
		
		if(isCloudConnected()) {
			args.Add("fid", God.usuari.Perfil.FacebookID);
			args.Add("ni", nivel);
			args.Add("rnk", playerRank); //BRONZE SILVER GOLD ALL
			args.Add("pid", matchId);
			args.Add("r1", myResult);
			args.Add("r2", otherResult);
			
			God.connection.postUrl(Connection.swipe2Url+"multi.php", args, callback);
		}
	}

	//poner en jugar una partida que me han enviado (y en la que ya he enviado el resultado, desaparece de mi lista)
	public static void friendMatchCall(string multiId, Connection.GeneralCallback callback) {
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("t", "call");
		
		if(isCloudConnected()) {
			args.Add("fid", God.usuari.Perfil.FacebookID);
			args.Add("mid", multiId);
			
			God.connection.postUrl(Connection.swipe2Url+"multi.php", args, callback);
		}
	}

	//enviar resultado partida amistosa en respuesta
	public static void respondFriendMatch(string multiId, string myResult, Connection.GeneralCallback callback) {
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("t", "respond_friend");
		
		if(isCloudConnected()) {
			args.Add("fid", God.usuari.Perfil.FacebookID);
			args.Add("mid", multiId);
			args.Add("r2", myResult);	

			God.connection.postUrl(Connection.swipe2Url+"multi.php", args, callback);
		}
	}

	//borrar una multiplayer partida que no existe o que has jugado hace mas de un dia
	public static void deleteMultiplayer(string multiId, Connection.GeneralCallback callback) {
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("t", "delete");
		
		if(isCloudConnected()) {
			args.Add("fid", God.usuari.Perfil.FacebookID);
			args.Add("mid", multiId);
			
			God.connection.postUrl(Connection.swipe2Url+"multi.php", args, callback);
		}
	}

	//FUNCIONES DE UTILIDAD
	public static bool isCloudConnected() {
		// Only Perfil and its FacebookID are checked; God.usuari itself must already be set, since
		// reading Perfil from null throws. An empty id counts as not connected, the same as a
		// missing profile.
		return God.usuari.Perfil != null && !string.IsNullOrEmpty(God.usuari.Perfil.FacebookID);
	}
}
