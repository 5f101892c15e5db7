/*
 * Fills one friend row with a name and a profile image fetched asynchronously; the sprite changes
 * only when the fetch succeeds with a texture. The friend's Facebook ID is kept so SendLife can
 * pass it to the life request, whose result is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMCSocial : MonoBehaviour
{
	public Text name;
	public Image image;
	public Text lvl;
	public Text score;

	private string fbid;
	
	void Start()
	{
	
	}

	void Update()
	{
	
	}

	public void Fill(ProfileData friend)
	{
		fbid=friend.FacebookID;
		name.text = friend.NamePlayer;
		
		God.connection.fetchImage(friend.Image, delegate(Texture2D tex, bool success) 
		                          {
			if (success && tex!=null) 
			{
				image.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0), 128);
			}
		});
	}

	public void SendLife()
	{
		God.facebookSwipe.askForLife(fbid,delegate(string DataEvent, bool success) 
		                             {
		});
	}
}
