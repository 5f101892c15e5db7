using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One multiplayer match in UIMultiplayer's list: the rival and the scores. A friend's pending
/// challenge can be answered (player select, for fun); a finished match opens the result popup
/// or can be deleted.
/// </summary>
public class UIMCMultiplayerEntry : MonoBehaviour {
	public Text textRival;
	public Text textResult;
	public Button buttonPlay;
	public Button buttonDelete;

	private MultiplayerEntry entry;
	private GameObject popup;

	public void Fill(MultiplayerEntry _entry, GameObject _popup) {
		entry = _entry;
		popup = _popup;
		bool pending = entry.tipo == MultiplayerEntry.friendly_pending;
		bool finished = entry.tipo == MultiplayerEntry.friendly_result || entry.tipo == MultiplayerEntry.rand_result;
		textRival.text = entry.rival != null ? entry.rival.NamePlayer : string.Empty;
		textResult.text = finished ? entry.res1 + " - " + entry.res2 : string.Empty;
		buttonPlay.gameObject.SetActive(pending);
		buttonDelete.gameObject.SetActive(finished);
	}

	/// <summary>
	/// Answers the friend's challenge: player select for a friendly match against its ghost.
	/// </summary>
	public void OnButtonPlay() {
		UIPlayerSelect.gameType = MatchData.EGameType.Multiplayer;
		UIPlayerSelect.forFun = true;
		UIPlayerSelect.multiplayerFunFriend = entry.rival;
		UIPlayerSelect.multiEntryFriend = entry;
		UIHome.Instance.animBody.Play("PlayerSelectIn");
		UIHome.Instance.animFooter.Play("FooterPlayerSelectIn");
		UIHome.Instance.uiPlayerSelect.UpdateData();
	}

	/// <summary>
	/// Shows the result in the list's popup (its Text).
	/// </summary>
	public void OnButtonResult() {
		popup.SetActive(true);
		popup.GetComponentInChildren<Text>().text = textRival.text + "  " + textResult.text;
	}

	public void OnButtonDelete() {
		ServerData.deleteMultiplayer(entry.idMultiplayer, null);
		Destroy(gameObject);
	}
}
