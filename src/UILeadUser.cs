/*
 * Shows one leaderboard entry by writing its name and its locale-formatted rank and score into
 * three text fields. The score is truncated to an integer before formatting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
public class UILeadUser : MonoBehaviour {
	public Text textUserName;
	public Text textUserRank; 
	public Text textUserScore;
	public void Fill(UserRanking data)	{
		textUserName.text = data.NamePlayer;
		textUserRank.text = LocaleManager.formatNumber(data.RankingPosition);
		textUserScore.text = LocaleManager.formatNumber((int)data.Result);
	}
}
