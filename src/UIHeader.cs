using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Top bar of the menus and of the match-end and pause screens: coins, gems, lives and the
/// roulette balls. Callers refresh it after every change of those values; the lives and the time
/// to the next one follow the clock by themselves.
/// </summary>
public class UIHeader : MonoBehaviour {
	public Text textSoftCurrency;
	public Text textHardCurrency;
	public Text textLifes;
	public Text textLifesTime;
	public Text textGoodBalls;
	public Text textBadBalls;

	void Start() {
		UpdateData();
	}

	void Update() {
		if (God.usuari == null)
			return;
		textLifes.text = God.usuari.Lifes + "/" + God.maxLifes;
		// Reading Lifes refreshed God.remainingTimePerLife.
		textLifesTime.text = God.usuari.Lifes < God.maxLifes ? string.Format("{0:0}m {1:00}s", God.remainingTimePerLife / 60, God.remainingTimePerLife % 60) : "";
	}

	public void UpdateData() {
		if (God.usuari == null)
			return;
		textSoftCurrency.text = LocaleManager.formatNumber(God.usuari.SoftCurrency);
		textHardCurrency.text = LocaleManager.formatNumber(God.usuari.HardCurrency);
		textLifes.text = God.usuari.Lifes + "/" + God.maxLifes;
		textGoodBalls.text = God.usuari.GoodRouletteBalls.ToString();
		textBadBalls.text = God.usuari.BadRouletteBalls.ToString();
	}
}
