/*
 * Maps each piece of game state to a fixed key and moves it between God's static fields and
 * encrypted player prefs through GameStates. Every method goes through the shared God.gameStates
 * instance rather than this one. Save methods read God's fields directly, while load methods
 * return the value for the caller to assign, or default when nothing is stored. The item
 * collection is read from a Resources asset under a checksum instead, and the three server loaders
 * parse JSON handed in by the caller.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// Esta clase contiene los objectos que se salvaran posteriormente en playerprefs
/// </summary>
public class GameStatesSwipe : GameStates{
	
	
	public GameStatesSwipe() : base() {}
	
	public UserData loadUser(){
		return God.gameStates.LoadState<UserData>("usuari");
	}
	
	public void saveUser(){
		// A missing save name is generated before the user is written, so the name is stored along
		// with it.
		if (string.IsNullOrEmpty (God.usuari.saveName)) {
			God.usuari.generateUniqueSaveName ();
		}
		God.gameStates.SaveState("usuari" , God.usuari);
	}

	public Dictionary<string,ProfileData> loadUserFriends(){
		return God.gameStates.LoadState<Dictionary<string,ProfileData>>("userFriends");
	}
	
	public void setUserFriends(){
		// Null or empty friends are not written, so any list stored earlier stays as it was.
		if (God.userFriends != null && God.userFriends.Count>0) {
			God.gameStates.SaveState ("userFriends", God.userFriends);
		}
	}

	public void saveArcade(){
		God.gameStates.SaveState("arcade" , God.arcadeData);
	}
	
	public List<Campaign> loadArcade(){
		return God.gameStates.LoadState<List<Campaign>>("arcade");
	}

	public string getArcadeHash(){
		// A missing key gives null, and each hash getter turns that into an empty string so
		// callers never receive null.
		string ret = God.gameStates.LoadState<string>("arcade-hash");
		return (ret!=null)?ret:string.Empty;
	}

	public void setArcadeHash( string ahash ){
		God.gameStates.SaveState("arcade-hash",ahash);
	}

	public string getEventsHash(){
		string ret = God.gameStates.LoadState<string>("events-hash");
		return (ret!=null)?ret:string.Empty;
	}

	public void setEventsHash( string ahash ){
		God.gameStates.SaveState("events-hash",ahash);
	}

	
	public string getMisionsHash(){
		string ret = God.gameStates.LoadState<string>("missions-hash");
		return (ret!=null)?ret:string.Empty;
	}
	
	public void setMisionsHash( string ahash ){
		God.gameStates.SaveState("missions-hash",ahash);
	}

	public string getInterstitialsHash(){
		string ret = God.gameStates.LoadState<string>("interstitials-hash");
		return (ret!=null)?ret:string.Empty;
	}
	
	public void setInterstitialsHash( string ahash ){
		God.gameStates.SaveState("interstitials-hash",ahash);
	}
	
	public Player loadPlayer(){
		return God.gameStates.LoadState<Player>("player");
	}

	public ItemCollection loadItemCollection(){
		// Read from Resources, not prefs; a missing asset or a checksum mismatch yields default.
		return God.gameStates.LoadStateFromResources<ItemCollection>("player_items", "VhM6Bh1IXRYqgRARUezb");
	}
	
	public List<Mission> loadAllMissions(){
		return God.gameStates.LoadState<List<Mission>>("allMissions");
	}
	
	public List<Mission> loadMissions(){
		return God.gameStates.LoadState<List<Mission>>("missions");
	}
	
	public void savePlayer( Player p ){
		God.gameStates.SaveState("player" , p);
	}
	
	public void saveEvents (){
		God.gameStates.SaveState("event" , God.eventsData);
	}
	
	public MatchEvent loadEvents (string json){
		// An empty string returns null rather than an empty event.
		return God.gameStates.LoadStateFromJson<MatchEvent>(json);
	}
	
	
	public ServerDataClass loadServerData (string json){
		return God.gameStates.LoadStateFromJson<ServerDataClass>(json);
	}
	
	public ServerDataUpdates loadServerUpdate (string json){
		return God.gameStates.LoadStateFromJson<ServerDataUpdates>(json);
	}
	
	public void saveMissions(){
		God.gameStates.SaveState("missions" , God.missionsData);
	}
	
	public void saveAllMissions(){
		God.gameStates.SaveState("allMissions" , God.completeMissionsData);
	}
	
	public string GetAsString(System.Object c){
		return GetJsonFromClass(c);
	}
	
}
