/*
 * Defines shapes for server JSON that Json.NET fills by matching public field names, via
 * GameStatesSwipe.loadServerData and loadServerUpdate. The lookup methods scan a list in order and
 * return the first match or null, and that list must not be null. Constructors that pre-create
 * nested objects leave them non-null when the JSON omits them.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class ServerDataClass {
	public List<MatchEvent> eventos ;
	public List<Campaign> camino ;
	public List<Mission> misiones ;
	
	//new checksums
	public string inter; 
	public string he; 
	public string hc; 
	public string hm; 
	public string hi; 

	public ServerDataClass (){
	}

	public Mission getMissionFromID(string id){
		foreach( Mission mission in misiones){
			// missionID is converted to its string form before comparing with id.
			if(""+mission.missionID == id ){
				return mission;	
			}
		}
		return null;
	}
	
	public MatchEvent getEventFromID(string id){
		foreach( MatchEvent evento in eventos){
			if(evento.IDEvento  == id){
				return evento;	
			}
		}
		return null;
	}
	
	public MatchEvent getEventFromRealID(string id){
		foreach( MatchEvent evento in eventos){
			// Matches on getRealId() instead of the IDEvento field used above.
			if(evento.getRealId() == id){
				return evento;	
			}
		}
		return null;
	}

}

public class ServerDataUpdates {
	public long thisTimeCheckin =0;
	public int dailyId ;
	public long dailyIni ;
	public long dailyEnd;
	public DailyMissionUpdates[] daily;
	
	public ReturnEvent evento ;
	public UserData usuario ;
	
	public List<Mensaje> mensajes ;
	
	public ServerDataUpdates(){
		evento = new ReturnEvent();
	}
	
}

public class DailyMissionUpdates{
	public string id;
	public int inc;
	public bool paid;
	
	public DailyMissionUpdates(){
	}
	
}

public class ReturnEvent{
	
	public string id;
	public DataEvent evento;
	public ReturnEvent(){
		evento = new DataEvent();
	}
}
public class DataEvent{
	
	public string id;
	public string IndividualScore;
	public int posMulti;
	public long iniDate;
	public long endDate;
	public int claimedReward;
	public int claimedMultiReward;
	public DataEvent(){
		
	}
}


public class DataFriends{
	public Dictionary<string,ProfileData> amigos;
	public DataFriends(){
	}
}
