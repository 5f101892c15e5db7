/*
 * Fills one slot of a player's active powers. An empty slot hides the blue layer and sets the
 * black overlay to 60% alpha. A filled slot shows the power's localized name, an icon and a
 * localized level label.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPSPowerItem : MonoBehaviour {
	public Image imgBlack;
	public Image imgBlue;
	public Text textName;
	public Image imgIcon;
	public Text textLvl;
	public Sprite[] spriteIcons;
	
	
	public void Fill(Player player, int index)
	{
		if (player.activePowers[index]==null) {
			imgBlue.gameObject.SetActive(false);
			imgBlack.color = new Color(0,0,0,0.6f);
			return;
		}
		int iPower = (int)player.activePowers[index].powerType;
		imgBlue.gameObject.SetActive(true);
		imgBlack.color = new Color(0,0,0,1f);
		
		textName.text = LocaleManager.getLiteral(player.activePowers[index].PowerToText());
		// The icons must be ordered by the enum's numeric values; a power type with value 3 uses
		// spriteIcons[3].
		imgIcon.sprite = spriteIcons[iPower];
		textLvl.text = LocaleManager.getLiteral("level_short")+ " " + player.activePowers[index].level.ToString();
	}
	
}
