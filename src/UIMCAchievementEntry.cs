using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One achievement in the UIAchievements list: title, description, reward and state. A completed
/// achievement that has not been paid shows the collect button, which pays it through
/// Logros.CobrarLogro.
/// </summary>
public class UIMCAchievementEntry : MonoBehaviour
{
	public Text textTitle;
	public Text textDescription;
	public Text textReward;
	public Image imageCurrency;
	public Sprite spriteSoft;
	public Sprite spriteHard;

	public GameObject goDone;
	public GameObject goPaid;
	public Button buttonCollect;

	private Logro logro;

	public void Fill(Logro l)
	{
		logro = l;
		textTitle.text = l.title;
		textDescription.text = l.description;
		textReward.text = LocaleManager.formatNumber(l.reward);
		imageCurrency.sprite = l.hardReward ? spriteHard : spriteSoft;

		goDone.SetActive(l.done);
		goPaid.SetActive(l.paid);
		buttonCollect.gameObject.SetActive(l.done && !l.paid);
	}

	public void OnButtonCollect()
	{
		if (logro == null || !logro.done || logro.paid)
		{
			return;
		}
		// CobrarLogro pays through Store.awardCurrency, which saves the user and redraws the header.
		God.logros.CobrarLogro(logro.id);
		Fill(logro);
	}
}
