/// <summary>
/// A player's public profile as the server and Facebook give it: the user's own (UserData.Perfil),
/// friends, message senders and rivals.
/// </summary>
public class ProfileData {
	public string FacebookID = string.Empty;
	public string NamePlayer = string.Empty;
	public string Image = string.Empty;
	public string NotificationsID = string.Empty;
}
