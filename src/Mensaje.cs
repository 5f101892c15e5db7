/*
 * Plain data for one message (id, kind, text, gift, action, numeric date, sender and a request
 * string), plus static strings for message kinds and gift kinds.
 */
using UnityEngine;

public class Mensaje {
	public int id;
	public string tipo;
	public string texto;
	public int regalo;
	public string accion;
	public long fechaNum;
	public ProfileData sender;
	public string fbrequest;

	public static string TIPO_INFO = "info";
	public static string TIPO_REGALO = "award";
	public static string REGALO_SOFT = "soft";
	public static string REGALO_CONSUMIBLE = "spend_";
	public static string REGALO_HARD = "hard";
	public static string REGALO_ITEM = "item_";
	public static string REGALO_PLAYER = "player_";
	public static string REGALO_VIDA = "life";
}
