/// <summary>
/// Logro de Facebook; achieve marks it earned by the user.
/// </summary>
public class FBlogro {
	/// <summary>
	/// Holds one achievement's details as given to the constructor. achieve later sets achieved and
	/// the instance, like and comment fields, which stay false and null until then.
	/// </summary>
	public string id;
	public string title;
	public string url;
	public string description;
	public string imageUrl;
	public string points;
	public bool achieved;
	public string achievementInstanceId;
	public string likesCount;
	public string commentsCount;

	public FBlogro(string id, string title, string url, string description, string imageUrl, string points) {
		this.id = id;
		this.title = title;
		this.url = url;
		this.description = description;
		this.imageUrl = imageUrl;
		this.points = points;
	}

	/// <summary>
	/// A second call overwrites the instance id and counts, and achieved stays true.
	/// </summary>
	public void achieve(string achievementInstanceId, string likesCount, string commentsCount) {
		achieved = true;
		this.achievementInstanceId = achievementInstanceId;
		this.likesCount = likesCount;
		this.commentsCount = commentsCount;
	}
}
