using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

/// <summary>
/// Reply envelope for multiplayer list requests.
/// </summary>
public class MultiplayerVO {
	public int error { get; set; }
	public string error_code { get; set; }		
	public List<MultiplayerEntry> lista { get; set; }
}

/// <summary>
/// Single multiplayer match as listed by the server. tipo holds one of the state strings below.
/// </summary>
public class MultiplayerEntry {
	//TIPOS DE ESTADO
	public static readonly string friendly_pending = "friend_pend"; //partidas amistosas pendientes
	public static readonly string friendly_sent = "friend_sent"; //partidas amistosas enviadas (resultado recibido pero no respondido)
	public static readonly string friendly_result = "friend_res"; //partidas amistosas respondidas
	public static readonly string rand_result = "rand_result"; //partidas rand respondidas
	public static readonly string friendly_new = "friend_new"; //partidas que he creado termines o no
	public static readonly string rand_new = "rand_new";

	public string idMultiplayer;
	public string idPlayer1;
	public string idPlayer2;
	public enum EMultiState{pending, played, paid};
	public EMultiState state;
	public string tipo;
	public string partidoId;
	public MatchData partidoDatos;
	public string patidoNivel;
	public int apuesta;
	public ProfileData rival;
	/// <summary>
	/// res1 is the creator's score and res2 the responder's, matching the r1 and r2 arguments sent
	/// in ServerData.
	/// </summary>
	public int res1;
	public int res2;
	public int reward;
	public int bote;
}	
