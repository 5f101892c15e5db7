using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Holds all game state in statics; only the first instance survives scene loads.
/// </summary>
public class God : MonoBehaviour {
	/** 
		Referencias a todos los trozos del gamestate
	*/
	public static GameStatesSwipe gameStates = new GameStatesSwipe();
	public static List<Campaign> arcadeData = null;
	public static int maxLifes = 10;
	public static int startingLifes = 10;
	public static int timePerLife = 300;
	public static bool allComplete = false;
	/// <summary>
	/// Initialised from timePerLife at class load, so changing timePerLife later does not update
	/// it.
	/// </summary>
	public static int remainingTimePerLife = timePerLife;
	public static int lastTimeCheckin = 0;
	public static int localTimeOffset = 0;
	public static int acumulatedTime = 0;
	public bool deleteCache = false;
	
	public static DateTime getNow (){
		// Shifts local time back by localTimeOffset seconds, e.g. an offset of 60 gives one minute
		// earlier.
		return DateTime.Now.AddSeconds(-localTimeOffset);
	}
	

	public static bool hasInited = false; 
	public static bool hasToUpdateUser = false;
	public static bool hasDeleted = false;
	
	public bool testMode;
	public bool skipTutorial;
	

	public static God instance;              //Global instance of God
	public static UserData usuari ;                 //User Context Data
	public static List<Mensaje> mensajes ;          //Mensajes recibidos del servidor 
	public static Dictionary<string,ProfileData> userFriends;   //Lista completa de amigos
	
	public static GameObject UIActual;      //Forma parte del State Machine, indica cual es el UI actual 
	
	public Tutorial tutorial;              //Clase que contiene la información del Tutorial

	public CampaignCreator campaignCreator;
	public EventsCreator eventsCreator;

	public static ServerDataClass tempServerData;  //Datos temporales recibidos en pruebas paralelas (desearealizado en 1.00.16)

	public static MatchEvent eventsData;           //Datos de todos los eventos registrados
	public static List<Mission> completeMissionsData;
	public static List<Mission> missionsData;      //Misiones actuales del usuario


	public static Match matchToPlay;             //Component con la información de los movimientos del partido actual

	public static ImageCache images;               //Cache de imagenes para evitar Loads 
	public static UserCache usuariosCache;         //Cache de los usuarios obtenidos para evitar llamadas a servidor 
	public static Connection connection;           //GameObject sobre el cual se anidan los ws.calls
	public static Store store;
	public static WebController web;
	public static Logros logros;
	public static ItemCollection itemCollection;   //Coleccion de items del usuario
	public BaseIaValues iaValues;                  //Valores de IA indicados por consola



	public static AvatarEditController avatarController;
	public static FacebookSwipe facebookSwipe;

	public static int cloudEventID;               //Indica cual es el ID del evento actual
	
	/// <summary>
	/// Estes dos valores se sirven desde el servidor para indicar cuando
	/// se truncan las misiones asignadas al usuario
	/// </summary>
	public static int missionDayID ;
	public static long missionsEndTime;
	
	
	//gestion del tiempo total de juego
	private int lastupdatesecond;
	public static int gameTotalSpentTime; // globla que nos indica que tiempo llevamos de juego global
	public static int gameTimeSavePeriod; // cada X segundos grabamos el estado


	private void Awake(){

		// Static guard: a second God created on scene reload does not redo startup and is destroyed.
		if (hasInited) {
			Destroy (this.gameObject);
			return;
		}

		InitQualitySettings();
		tempServerData = new ServerDataClass ();
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(this);
		}else if (this != instance){
			Destroy (this.gameObject);
		}

		//control del tiempo gastado en heroes
		gameTotalSpentTime = PlayerPrefsEncrypted.GetInt ("swipe2 - gameTotalSpentTime", 0);

		EditorAtlas.Init ();

		images = new ImageCache ();
		
		usuariosCache = new UserCache ();

		store = this.gameObject.AddComponent<Store>();

		itemCollection = ItemCollection.loadFromResources("player_items", "23C271CDDBABD9D967C8686526BF4E2C");
		
		logros = this.gameObject.AddComponent<Logros>();
		
		// Bundled default missions are used only when none were saved; the result is saved again
		// at once.
		completeMissionsData = gameStates.loadAllMissions();

		if (completeMissionsData == null){
			// loadDefaultMissions returns null on a checksum mismatch, so completeMissionsData can
			// stay null.
			completeMissionsData = loadDefaultMissions();
		}
		missionsData = gameStates.loadMissions();

		gameStates.saveAllMissions();
		
		missionDayID = PlayerPrefs.GetInt("missionsID", 0);
		
		connection = transform.FindChild ("connection").GetComponent<Connection> ();
		facebookSwipe = GameObject.Find ("Social").GetComponent<FacebookSwipe> ();

		usuari = gameStates.loadUser();
		userFriends = gameStates.loadUserFriends ();
		
		logros.updateLogrosState ();
		
		// First run: no saved user, so a fresh one is created before timing starts and it is
		// saved.
		if (God.usuari == null){
			God.usuari = new UserData();
			God.usuari.CreateUser();
			
		}
		
		
		
		God.usuari.initTiming();
		gameStates.saveUser();
		
		tutorial = new Tutorial ();
			tutorial.status = usuari.tutorialState;
		
		hasInited = true;
		LocaleManager.isTestMode = testMode;

	}
	
	private List<Mission> loadDefaultMissions(){
		String hashStoredValue = "624B9BA6EF38A571E6B17F0C112D2043";
		
		string json = GameStates.GetTextFile("Misiones_Datos");
		
		// The checksum of the encrypted missions file must match the stored value or no defaults
		// are loaded.
		if (hashStoredValue != null) {
			string keynow = EncDec.Encrypt(json, "CHECKSUM_KEY_PLACEHOLDER"); 
			String hashEncryptedNow = EncDec.CheckSum(keynow);
			
			if (hashEncryptedNow != hashStoredValue) {
				return null;
			}
		}

		// One mission per line; every row, including a trailing empty one, is parsed into a
		// Mission.
		string[] rows = json.Split("\n".ToCharArray());
		List<Mission> newmisions = new List <Mission>(rows.Length);
		for (int i = 0;i<rows.Length;i++){
			Mission misi = new Mission().ParseFromCSVRow(rows[i]);
			newmisions.Add(misi);
		}
		return newmisions;
	}
	
	
	/**
		Callback que recive el gamestate inicial desde el servidor
	*/
	private void callBackInit(string jsonData , bool success){
		// Replaces tempServerData with the parsed reply and flags that the user must be updated
		// elsewhere.
		tempServerData = gameStates.loadServerData(jsonData );
		hasToUpdateUser = true;
	}
	
	public static void callbackEventScore(string jsonData , bool success){

	}
	
	// Use this for initialization
	private void Start () {

		avatarController.applyEdit (usuari.userTeam.players [0].avatar);

		// Campaigns are built from the creator only once; afterwards the saved copy is used.
		List<Campaign> storedArcade = gameStates.loadArcade ();
		if (storedArcade == null) {
			arcadeData = campaignCreator.parseCampaigns ();
			gameStates.saveArcade ();
		} else {
			arcadeData = storedArcade;
		}

			ServerData.getInitData(new Connection.GeneralCallback(callBackInit));
	
	}
	
	public void prova(string deb){

	}
	
	/// <summary>
	/// Finds the first match without a result; mission is 1-based, e.g. the third match of world 0
	/// gives world 0, mission 3.
	/// </summary>
	public void  GetPlayerCurrentWorldAndMission( ref int world , ref int mission ){
		
		world = 0;
		mission= 1;
		allComplete = true;

		if (arcadeData != null) {
			for (int campId = 0; campId < arcadeData.Count; campId++) {
				for (int missId = 0; missId < arcadeData[campId].Matches.Count; missId++) {
					
					Match match = arcadeData [campId].Matches [missId];
					MatchData md = match.MatchData;
					
					if (md.Result == null) {
						allComplete = false;
						world = campId;
						mission = missId + 1;
						return;
					}
				}
			}
			// When every match has a result, points at the last match of the last world.
			if (allComplete) {
				world = arcadeData.Count - 1;
				mission = arcadeData[world].Matches.Count;
			}
		}
	}
	
	/**
	 * FindCurrentWorldAndMissionByMAtchNumber: busca el mundo y la mision que corresponden a un numero de partido
	 */
	public void FindCurrentWorldAndMissionByMAtchNumber(int match_number, ref int world , ref int mission){
		
		//por defecto le damos que es el primer mundo y su mision 1 segun.
		world = 0;
		mission= 1;
		
		//buscamo por todos los mundos si mision_number se corresponde a algun match.MatchData.MatchID	
		for (int campId =0; campId < arcadeData.Count; campId++) {					
			for (int missId = 0; missId <  arcadeData[campId].Matches.Count; missId++) {				
				
				Match match = arcadeData[campId].Matches[missId];
				MatchData md = match.MatchData;
				
				if (md.MatchID == match_number){
					world = campId;
					mission = missId + 1;	//OJO!!! le sumamos +1 POR que en un for missID' = missID + 1!
					return;
				}
			}
		}
		
		//ups! no lo hemos encontrado, hay cosas raras!
		world = -1;
		mission = -1;
	}
	
	
	/// <summary>
	/// Mission progress counts only after the tutorial is finished and never during a tutorial
	/// match.
	/// </summary>
	public static void UpdateMission (Mission.EMissionType mType , int valueToAdd , int valueToAdd2 = 0){
		if (instance.tutorial.status != Tutorial.ETutorialState.T_FINISHED)
			return;

		if( Game.Instance != null &&  Game.Instance.matchData !=null && Game.Instance.matchData.GameType == MatchData.EGameType.Tutorial )
			return;

		if ( missionsData == null) { 
			return;
		}
		for (int k = 0; k < missionsData.Count; k++) {
			if (missionsData [k].missionType == mType) {
				missionsData [k].Update (valueToAdd , valueToAdd2);	
			}
			
		}
	}

	public static int GetConsumedLifesForMatch(Match m){
		return GetConsumedLifesForMatch (m.MatchData.GameType, m.MatchData.Playground);
	}

	/// <summary>
	/// Challenges cost 100 lives, events and multiplayer 1; otherwise playground 0 costs 0, 1 or 2
	/// cost 1, any other 2.
	/// </summary>
	public static int GetConsumedLifesForMatch ( MatchData.EGameType type , int playground ){
		//primer caso, si es challenge
		if (type == MatchData.EGameType.Challenge) {
			return 100;
		}

		if (type == MatchData.EGameType.Events) {
			return 1;
		}

		if(type == MatchData.EGameType.Multiplayer) {
			return 1;
		}

		//vs player va primero para asegurar que no consume vidas
		if( playground == 0 ){
			return 0;
		}
		//vs. la máquina, dependiendo del trimestre que se está jugando , 1 o 2
		if( playground == 1 || playground == 2 ){
			return 1;
		}
		return 2;

	}

	public static bool CanPlay( Match match ){
		if (usuari.Lifes >= GetConsumedLifesForMatch (match)) {
			return true;
		} else {
			showPopupVidas();
			return false;
		}
	}

	public static void showPopupVidas(){
		UIGenericPopup.Instance.showPopupLifes(
			LocaleManager.getLiteral("title_no_lifes"),
			LocaleManager.getLiteral("des_no_lifes"),
			StoreValues.CONSUMABLE_LIFE_RESTORE.val.ToString(),
			delegate(UIGenericPopupLifes.ActionType action) {
			
			if (action == UIGenericPopupLifes.ActionType.FACEBOOK){
				UIGenericPopup.Instance.ShowGeneric(LocaleManager.getLiteral("ask_for_lifes"), LocaleManager.getLiteral("lifes_facebook_description"), true, delegate(bool ok2) {
					if (ok2){
						facebookSwipe.askForLife(null, delegate (string data , bool success) {
						});
							
					}
					UIGenericPopup.Instance.Hide();
				});
				
			}else if(action == UIGenericPopupLifes.ActionType.BUY){
				store.spendCurrency(StoreValues.CONSUMABLE_LIFE_RESTORE, delegate(bool ok2) {
					if (ok2){
						usuari.AddConsumableItem (ItemConsumable.EItemConsumable.IC_LIFE_RESTORE);
					}
					UIGenericPopup.Instance.Hide();
				});
			}else if(action == UIGenericPopupLifes.ActionType.VIDEO){
				AdVideoManager.ShowAwardedVideo("GetLifeVideo", delegate(string name ,int n) {
					// A watched video adds one life but never above maxLifes, though the
					// given-lives counter always rises.
					if (usuari.Lifes < God.maxLifes) usuari.Lifes ++;
					
					usuari.setGivenLifes(usuari.getGivenLifes() + 1);

					gameStates.saveUser();
					
					if(God.UIActual != null)
					if (God.UIActual.GetComponent<UIHome>() != null){
						God.UIActual.GetComponent<UIHome>().uiHeader.UpdateData();
					}
					
					UIGenericPopup.Instance.Hide();
				});
			}else{
				UIGenericPopup.Instance.Hide();
			}
		});
	}

	
	public static int GetNumPlayers(){
		int ret = 0;
		for (int i=0;i<usuari.userTeam.players.Length;i++){
			if (usuari.userTeam.players[i] != null)
				ret++;
		}
		return ret;
	}
	
	/// <summary>
	/// True when some player has all three power slots filled, or with superCharged all three at
	/// level 5.
	/// </summary>
	public static bool IsCharged(bool superCharged = false){
		foreach (Player tm in usuari.userTeam.players) { 
			if (tm !=null) {
				
				int powerCount = 0; 
				for (int j=0; j<tm.activePowers.Length; j++){
					if (tm.activePowers[j] != null && !superCharged)
						powerCount++;
					else if (superCharged && tm.activePowers[j] != null && tm.activePowers[j].level == 5){
						powerCount++;
					}
				}
				if (powerCount == 3) { return true; } 
			}
		}
		return false;
	}
	
	public static void InitQualitySettings(){
		// -1 means quality was never chosen, so it is picked once from CPU count, memory and
		// screen height and then stored.
		int gqset = PlayerPrefs.GetInt ("GRAPHCIS_QUALITY", -1);
		if (gqset == -1){
			Debug.Log ("memory="+SystemInfo.systemMemorySize+" cpus="+SystemInfo.processorCount + " screen=" + Screen.height);
			int pmem = SystemInfo.systemMemorySize;
			int pcpu = SystemInfo.processorCount;
			
			if (pcpu < 4) { SetGraphicsQuality(0); }
			else if (pmem < 1024) { SetGraphicsQuality(0); }
			else if (Screen.height < 1280) { SetGraphicsQuality(0); }
			else { SetGraphicsQuality(1); }
		} else {
			SetGraphicsQuality (gqset);
		}
	}
	
	public static int GetQualitySettings(){
		return PlayerPrefs.GetInt ("GRAPHCIS_QUALITY", -1);
	}
	
	public static void SetGraphicsQuality(int n){
		QualitySettings.SetQualityLevel(n,true);
		PlayerPrefs.SetInt ("GRAPHCIS_QUALITY",n);
	}

	private void Update () {
		// Adds one second of play per whole second of level time and stores it at most once every
		// 20 seconds; a newly loaded level counts from its own start.
		if ((int)Time.timeSinceLevelLoad < lastupdatesecond) {
			lastupdatesecond = gameTimeSavePeriod = 0;
		}
		if ((int)Time.timeSinceLevelLoad > lastupdatesecond) {
			gameTotalSpentTime++;
			lastupdatesecond = (int)Time.timeSinceLevelLoad;
			if ((int)Time.timeSinceLevelLoad > gameTimeSavePeriod) {
				gameTimeSavePeriod = lastupdatesecond + 20;
				PlayerPrefsEncrypted.SetInt ("swipe2 - gameTotalSpentTime", gameTotalSpentTime);
			}
		}
	}
}
