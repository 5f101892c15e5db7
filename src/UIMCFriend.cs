using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the friends ranking on the end-of-match screen. UIMissionComplete.FillSocial switches
/// the me and rival marks itself.
/// </summary>
public class UIMCFriend : MonoBehaviour
{
	public Text textName;
	public Text textPosition;
	public Text textScore;
	public Image imageAvatar;

	public GameObject medalBronze;
	public GameObject medalSilver;
	public GameObject medalGold;

	public GameObject me;
	public GameObject rival;

	/// <summary>
	/// The avatar keeps its previous sprite until the fetched picture arrives, and when it fails.
	/// </summary>
	public void Fill(UserRanking entry, MatchResult.TypeResult medal)
	{
		textName.text = entry.NamePlayer;
		textPosition.text = LocaleManager.formatNumber(entry.RankingPosition);
		textScore.text = LocaleManager.formatNumber((int)entry.Result);

		medalBronze.SetActive(medal == MatchResult.TypeResult.Bronze);
		medalSilver.SetActive(medal == MatchResult.TypeResult.Silver);
		medalGold.SetActive(medal == MatchResult.TypeResult.Gold);

		if (!string.IsNullOrEmpty(entry.Image))
		{
			God.connection.fetchImage(entry.Image, delegate(Texture2D tex, bool success)
			{
				if (success && tex != null)
				{
					imageAvatar.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0), 128);
				}
			});
		}
	}
}
