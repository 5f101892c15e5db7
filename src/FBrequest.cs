/// <summary>
/// Peticion de Facebook recibida (vidas pedidas o regaladas).
/// </summary>
public class FBrequest {
	public string id;
	public string type;
	public string when;
	public string from_id;
	public string from_name;
	public string picture;
}
