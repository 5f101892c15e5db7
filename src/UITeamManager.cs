using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Team screen: the five team slots with their player models, names and levels. A filled slot
/// opens player edit; the draft and legendary buttons are wired in the scene.
/// </summary>
public class UITeamManager : BaseUI {
	/// <summary>
	/// Set before loading the menu to land on this screen.
	/// </summary>
	public static bool goToTeamManager = false;

	/// <summary>
	/// Slot models, each with a CustomizePlayer.
	/// </summary>
	public GameObject player1;
	public GameObject player2;
	public GameObject player3;
	public GameObject player4;
	public GameObject player5;
	/// <summary>
	/// Per slot (5 each): name, level, and the mark shown while the slot is empty.
	/// </summary>
	public Text[] textNames;
	public Text[] textLevels;
	public GameObject[] emptySlots;
	public Text textTeamCount;

	public UIPlayerEdit playerEdit;

	void Update() {
		base.Update();
	}

	/// <summary>
	/// Also the tutorial's way through the team (in the game a camera swipe from the home screen):
	/// reaching it is step 4 of the item phase (tap a player) and step 5 of the new-member phase (the
	/// draft), from wherever the phase stood; back from player edit (step 9) and from the draft (step
	/// 7) it moves on.
	/// </summary>
	public override void UpdateData() {
		showMyTeam();
		Tutorial t = God.instance.tutorial;
		bool item = t.status == Tutorial.ETutorialState.T_FASE4_ITEM, member = t.status == Tutorial.ETutorialState.T_FASE7_NEW_MEMBER;
		if ((item && t.step < 4) || (member && t.step < 5)) {
			t.step = item ? 4 : 5;
			t.DoMagic();
		} else if ((item && t.step == 9) || (member && t.step == 7)) {
			t.DoMagicStep();
		}
	}

	/// <summary>
	/// The back button; leaving the team ends the item phase at its last step (10).
	/// </summary>
	public void OnButtonBack() {
		if (God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE4_ITEM && God.instance.tutorial.step == 10)
			God.instance.tutorial.DoMagicStep();
	}

	public override EHomeSrcreen GetScreen() {
		return EHomeSrcreen.HS_TEAM_MANAGER;
	}

	public override void Start() {
	}

	/// <summary>
	/// Refreshes every slot and the team count.
	/// </summary>
	public void showMyTeam() {
		showMyPlayers();
		textTeamCount.text = God.GetNumPlayers() + "/" + God.usuari.userTeam.players.Length;
	}

	/// <summary>
	/// Dresses each slot's model as its player; empty slots hide the model and show their mark.
	/// </summary>
	public void showMyPlayers() {
		GameObject[] models = new GameObject[] { player1, player2, player3, player4, player5 };
		Player[] players = God.usuari.userTeam.players;
		for (int i = 0; i < models.Length; i++) {
			Player p = i < players.Length ? players[i] : null;
			models[i].SetActive(p != null);
			if (i < emptySlots.Length)
				emptySlots[i].SetActive(p == null);
			if (i < textNames.Length)
				textNames[i].text = p != null ? p.name : string.Empty;
			if (i < textLevels.Length)
				textLevels[i].text = p != null ? LocaleManager.getLiteral("level_short") + " " + p.level : string.Empty;
			if (p != null)
				models[i].GetComponent<CustomizePlayer>().Customize(p);
		}
	}

	/// <summary>
	/// Opens player edit for the player in slot (0-4); an empty slot does nothing.
	/// </summary>
	public void OnButtonPlayer(int slot) {
		if (God.usuari.userTeam.players[slot] == null)
			return;
		UIHome.Instance.SetCurrentScreen(EHomeSrcreen.HS_PLAYER_EDIT);
		playerEdit.startPlayerEdit(slot);
	}
}
