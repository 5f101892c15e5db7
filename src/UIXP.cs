using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level and experience of one player: rank icon, current and next level, and the XP bar.
/// </summary>
public class UIXP : MonoBehaviour
{
	/// <summary>
	/// One sprite per Player.playerRank, in enum order.
	/// </summary>
	public Sprite[] rankSprites;
	public Image imageRank;
	public Image imageBar;
	public Text textLevel;
	public Text textNextLevel;
	public Text textXP;

	public void Fill(Player player)
	{
		int required = Player.GetXPRequiredToLevelUp(player.level);

		if ((int)player.rank < rankSprites.Length)
		{
			imageRank.sprite = rankSprites[(int)player.rank];
		}
		textLevel.text = player.level.ToString();
		textNextLevel.text = (player.level + 1).ToString();
		textXP.text = LocaleManager.formatNumber(player.experience) + " / " + LocaleManager.formatNumber(required) + " XP";
		imageBar.fillAmount = required > 0 ? Mathf.Clamp01((float)player.experience / (float)required) : 1f;
	}
}
