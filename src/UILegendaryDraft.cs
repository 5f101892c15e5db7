using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Legendary draft: browse the legendary players (LegendaryPlayerData) and buy the one shown
/// through the in-app store. InAppsSwipe puts chosenPlayer in the team when the purchase is
/// paid, then calls hidePossibleBuys.
/// </summary>
public class UILegendaryDraft : BaseUI {
	/// <summary>
	/// The legendary player on show, the one a completed purchase adds to the team.
	/// </summary>
	public static Player chosenPlayer;

	public GameObject possibleBuys;
	public CustomizePlayer playerModel;
	public Text textName;
	public Text textNumber;
	public Text textMastery;
	public Text textPrice;

	private int index;

	void Update() {
		base.Update();
	}

	public override void UpdateData() {
		showPossibleBuys();
	}

	public override EHomeSrcreen GetScreen() {
		return EHomeSrcreen.HS_LEGENDARY_DRAFT;
	}

	public override void Start() {
	}

	public void showPossibleBuys() {
		possibleBuys.SetActive(true);
		ShowLegend();
	}

	public void hidePossibleBuys() {
		possibleBuys.SetActive(false);
	}

	public void OnButtonNext() {
		index = (index + 1) % LegendaryPlayerData.models.Length;
		ShowLegend();
	}

	public void OnButtonPrev() {
		index = (index + LegendaryPlayerData.models.Length - 1) % LegendaryPlayerData.models.Length;
		ShowLegend();
	}

	/// <summary>
	/// Asks the in-app store for the legendary player; nothing more happens unless it is paid.
	/// </summary>
	public void OnButtonBuy() {
		InAppBase.GetInstance().RequestPurchase(InAppsSwipe.i_t11);
	}

	private void ShowLegend() {
		chosenPlayer = CreateLegend(index);
		playerModel.Customize(chosenPlayer);
		textName.text = chosenPlayer.name;
		textNumber.text = chosenPlayer.numero;
		textMastery.text = LocaleManager.getLiteral(chosenPlayer.masteryToText());
		InAppBase.InAppProduct product = InAppBase.GetInstance().getProductByID(InAppsSwipe.i_t11);
		textPrice.text = product != null ? product.price : string.Empty;
	}

	/// <summary>
	/// A legend rank player with all three power slots, the model, name and number of entry i.
	/// </summary>
	private static Player CreateLegend(int i) {
		Player p = new Player().createGoldPlayer();
		p.rank = Player.playerRank.Legend;
		p.avatar.model = LegendaryPlayerData.models[i];
		p.avatar.name = LegendaryPlayerData.names[i];
		p.avatar.number = LegendaryPlayerData.numbers[i];
		p.name = p.avatar.name;
		p.numero = p.avatar.number;
		p.setDefaultStats();
		p.setMasteryStats();
		return p;
	}
}
