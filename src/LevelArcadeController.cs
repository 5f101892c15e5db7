using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One mission node on a campaign road: locked, current or played (with its medal), and a
/// button that opens player select for its match.
/// </summary>
public class LevelArcadeController : MonoBehaviour {
	public Button button;
	public Text textMission;
	public GameObject goLocked;
	public GameObject goCurrent;
	/// <summary>
	/// Bronze, silver and gold; a result shows every medal up to its own.
	/// </summary>
	public GameObject[] medals;

	private Match match;
	private int campaignNumber;
	private int missionNumber;

	/// <summary>
	/// missionNumber is 1-based; currentWorld and currentMission are the player's progress from
	/// God.GetPlayerCurrentWorldAndMission.
	/// </summary>
	public void Initialize(Match _match, int _campaignNumber, int _missionNumber, int currentWorld, int currentMission) {
		match = _match;
		campaignNumber = _campaignNumber;
		missionNumber = _missionNumber;
		textMission.text = missionNumber.ToString();
		UpdateLevel(currentWorld, currentMission);
	}

	public void UpdateLevel(int currentWorld, int currentMission) {
		bool unlocked = God.allComplete || campaignNumber < currentWorld || (campaignNumber == currentWorld && missionNumber <= currentMission);
		int medal = (match != null && match.MatchData.Result != null) ? (int)match.MatchData.Result.result : 0;

		button.interactable = unlocked;
		goLocked.SetActive(!unlocked);
		goCurrent.SetActive(!God.allComplete && campaignNumber == currentWorld && missionNumber == currentMission);
		for (int i = 0; i < medals.Length; i++) {
			medals[i].SetActive(medal > i);
		}
	}

	/// <summary>
	/// Opens player select to play this mission.
	/// </summary>
	public void OnButtonLevel() {
		if (match == null || !button.interactable)
			return;
		UIPlayerSelect.gameType = MatchData.EGameType.Arcade;
		UIPlayerSelect.forFun = false;
		UIHome.Instance.animBody.Play("PlayerSelectIn");
		UIHome.Instance.animFooter.Play("FooterPlayerSelectIn");
		UIHome.Instance.uiPlayerSelect.match = match;
		UIHome.Instance.uiPlayerSelect.UpdateData();
	}
}
