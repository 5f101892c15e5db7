using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// "Road to Glory" screen: the campaign header over the 3D campaign road of MainArcadeController.
/// </summary>
public class UIGlory : BaseUI {
	public MainArcadeController mainArcade;
	public Text textCampaignName;
	public Text textCampaignNumber;
	public Text textProgress;

	void Update() {
		base.Update();
	}

	/// <summary>
	/// Shows the current campaign's road and lets the avatar advance after a won mission.
	/// </summary>
	public override void UpdateData() {
		mainArcade.SetRoad(true);
		mainArcade.ArcadeDidBecomeVisible();
	}

	public override EHomeSrcreen GetScreen() {
		return EHomeSrcreen.HS_GLORY;
	}

	public override void Start() {
	}

	void OnDisable() {
		if (mainArcade != null)
			mainArcade.SetRoad(false);
	}

	/// <summary>
	/// Header of the campaign in view: its name, its number and how many of its missions are won.
	/// </summary>
	public void UpdateDataWithCampaign(Campaign campaign, int campaignIndex) {
		int won = 0;
		foreach (Match m in campaign.Matches) {
			if (m != null && m.MatchData.Result != null && (int)m.MatchData.Result.result > 0)
				won++;
		}
		textCampaignName.text = LocaleManager.getLiteral(campaign.Name);
		textCampaignNumber.text = (campaignIndex + 1).ToString();
		textProgress.text = won + "/" + campaign.Matches.Count;

		// After a swipe another campaign is in the centre: only its road shows.
		foreach (ArcadeController a in mainArcade.GetComponentsInChildren<ArcadeController>(true))
			a.SetRoad(false);
		if (gameObject.activeInHierarchy)
			mainArcade.SetRoad(true);
	}
}
