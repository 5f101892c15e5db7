using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Pre-match screen: the player picks a team member, sees its powers, equips boosts and plays.
/// The avatar of the arcade road stands in the select spot meanwhile. The statics say what is
/// being played; match is set by whoever opens the screen for an arcade or event match.
/// </summary>
public class UIPlayerSelect : BaseUI {
	public static MatchData.EGameType gameType;
	/// <summary>
	/// Multiplayer only: a friendly match (no boosts, no entry fee) instead of one for glory.
	/// </summary>
	public static bool forFun;
	/// <summary>
	/// The friend a new friendly match is sent to.
	/// </summary>
	public static ProfileData multiplayerFunFriend;
	/// <summary>
	/// A friend's challenge being answered; null for a new friendly match.
	/// </summary>
	public static MultiplayerEntry multiEntryFriend;
	/// <summary>
	/// The random rival of the glory match being played; cleared at the match end.
	/// </summary>
	public static MultiplayerEntry multiEntryGlory;

	public Match match;

	public PlayerArcadeMenuController arcadePlayer;
	public Text textName;
	public Text textLevel;
	public Text textMastery;
	public UIPSPowerItem[] powerItems;
	/// <summary>
	/// One row per boost, in ItemConsumable.EItemConsumable order (2x, precision, speed).
	/// </summary>
	public UIPSConsumableItem[] consumableItems;

	private bool positioned;

	void Update() {
		base.Update();
	}

	public override void UpdateData() {
		if (!positioned) {
			positioned = true;
			bool wasActive = arcadePlayer.gameObject.activeSelf;
			arcadePlayer.gameObject.SetActive(true);
			arcadePlayer.PositionToSelect(wasActive);
		}
		ShowPlayer();
		for (int i = 0; i < consumableItems.Length; i++) {
			consumableItems[i].Fill(i);
		}
		// The arcade phase of the tutorial gives a boost here (its step 4, UIPSConsumableItem).
		if (God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE2_ARCADE && God.instance.tutorial.step < 4) {
			God.instance.tutorial.step = 4;
			God.instance.tutorial.DoMagic();
		}
	}

	public override EHomeSrcreen GetScreen() {
		return EHomeSrcreen.HS_PLAYER_SELECT;
	}

	public override void Start() {
	}

	void OnDisable() {
		// Leaving the screen puts the avatar back on the road.
		if (positioned) {
			positioned = false;
			if (arcadePlayer != null)
				arcadePlayer.ResumFromSelection();
		}
	}

	private Player CurrentPlayer() {
		Player[] players = God.usuari.userTeam.players;
		if (MainArcadeController.iCurrentPlayer < 0 || MainArcadeController.iCurrentPlayer >= players.Length || players[MainArcadeController.iCurrentPlayer] == null)
			MainArcadeController.iCurrentPlayer = 0;
		return players[MainArcadeController.iCurrentPlayer];
	}

	private void ShowPlayer() {
		Player p = CurrentPlayer();
		arcadePlayer.Initialize();
		textName.text = p.name;
		textLevel.text = LocaleManager.getLiteral("level_short") + " " + p.level;
		textMastery.text = LocaleManager.getLiteral(p.masteryToText());
		for (int i = 0; i < powerItems.Length; i++) {
			powerItems[i].Fill(p, i);
		}
	}

	public void OnButtonNextPlayer() {
		ChangePlayer(1);
	}

	public void OnButtonPrevPlayer() {
		ChangePlayer(-1);
	}

	/// <summary>
	/// Steps to the next non-empty team slot in that direction, wrapping around.
	/// </summary>
	private void ChangePlayer(int dir) {
		Player[] players = God.usuari.userTeam.players;
		int i = MainArcadeController.iCurrentPlayer;
		for (int n = 0; n < players.Length; n++) {
			i = (i + dir + players.Length) % players.Length;
			if (players[i] != null)
				break;
		}
		MainArcadeController.iCurrentPlayer = i;
		ShowPlayer();
	}

	public void OnButtonPlay() {
		Player p = CurrentPlayer();
		if (gameType != MatchData.EGameType.Multiplayer) {
			Play(match, p);
		} else if (!forFun) {
			PlayForGlory(p);
		} else if (multiEntryFriend != null) {
			// Answering a friend's challenge: the friend's match, against the friend's ghost.
			MatchMulti m = new MatchMulti(multiEntryFriend);
			m.MatchData = RivalMatchData(multiEntryFriend);
			if (Play(m, p))
				ServerData.friendMatchCall(multiEntryFriend.idMultiplayer, null);
		} else {
			MultiplayerEntry entry = new MultiplayerEntry();
			entry.tipo = MultiplayerEntry.friendly_new;
			entry.idPlayer1 = God.usuari.Perfil.FacebookID;
			entry.idPlayer2 = multiplayerFunFriend.FacebookID;
			entry.rival = multiplayerFunFriend;
			MatchMulti m = new MatchMulti(entry);
			m.MatchData = FriendlyMatchData();
			Play(m, p);
		}
	}

	/// <summary>
	/// Spends the lives and the equipped boosts, remembers the player and loads the match.
	/// False when there are not enough lives (the lives popup shows).
	/// </summary>
	private bool Play(Match m, Player p) {
		if (!God.CanPlay(m))
			return false;
		God.usuari.SpendLife(God.GetConsumedLifesForMatch(m));
		PlayerPrefs.SetInt("LAST_PLAYER", MainArcadeController.iCurrentPlayer);
		ItemConsumable.EItemConsumable[] items = TakeEquippedItems();
		God.gameStates.saveUser();
		SceneJumper.PrepareAndLoadMatch(m, p, items);
		return true;
	}

	private ItemConsumable.EItemConsumable[] TakeEquippedItems() {
		List<ItemConsumable.EItemConsumable> items = new List<ItemConsumable.EItemConsumable>();
		foreach (UIPSConsumableItem row in consumableItems) {
			if (!row.goActive.activeSelf)
				continue;
			ItemConsumable.EItemConsumable type = row.GetType();
			ItemConsumable owned = God.usuari.Items[(int)type];
			if (owned.Quantity <= 0)
				continue;
			owned.Quantity--;
			items.Add(type);
		}
		return items.Count > 0 ? items.ToArray() : null;
	}

	/// <summary>
	/// A glory match: the server picks a rival's recorded match near the player's level, the
	/// entry fee (by the player's rank) is paid and the pot of both fees is the prize.
	/// </summary>
	private void PlayForGlory(Player p) {
		UIGenericPopup.Instance.ShowLoading();
		ServerData.getMultiMatch(p.level + string.Empty, (int)p.rank + string.Empty, delegate(string data, bool success) {
			UIGenericPopup.Instance.HideLoading();
			MultiplayerVO list = success ? God.gameStates.LoadStateFromJson<MultiplayerVO>(data) : null;
			if (list == null || list.lista == null || list.lista.Count == 0 || list.lista[0].partidoDatos == null) {
				UIGenericPopup.Instance.ShowGeneric(LocaleManager.getLiteral("_multiplayer_min"), LocaleManager.getLiteral("_multiplayer_no_rival"), false, delegate(bool ok) {
					UIGenericPopup.Instance.Hide();
				});
				return;
			}
			MultiplayerEntry entry = list.lista[0];
			MatchMulti m = new MatchMulti(entry);
			m.MatchData = RivalMatchData(entry);
			if (!God.CanPlay(m))
				return;
			StoreValues.Price fee = EntryFee(p);
			God.store.spendCurrency(fee, delegate(bool ok) {
				if (!ok)
					return;
				entry.apuesta = fee.val;
				entry.bote = 2 * fee.val;
				entry.reward = entry.bote;
				multiEntryGlory = entry;
				Play(m, p);
			});
		});
	}

	private StoreValues.Price EntryFee(Player p) {
		if (p.rank == Player.playerRank.Bronze)
			return StoreValues.ENTER_MULTIPLAYER_BRONZE;
		if (p.rank == Player.playerRank.Silver)
			return StoreValues.ENTER_MULTIPLAYER_SILVER;
		return StoreValues.ENTER_MULTIPLAYER_GOLD;
	}

	/// <summary>
	/// The rival's uploaded match (with its ghost); the player who recorded it is the opponent.
	/// </summary>
	private MatchData RivalMatchData(MultiplayerEntry entry) {
		MatchData md = entry.partidoDatos;
		md.GameType = MatchData.EGameType.Multiplayer;
		md.Result = null;
		if (md.EnemyPlayer == null)
			md.EnemyPlayer = md.ControllerPlayer;
		return md;
	}

	/// <summary>
	/// A new friendly match: a copy of the latest arcade shoot contest the player has reached, so
	/// the friend can later answer it against this match's ghost.
	/// </summary>
	private MatchData FriendlyMatchData() {
		int world = 0;
		int mission = 1;
		God.instance.GetPlayerCurrentWorldAndMission(ref world, ref mission);
		MatchData template = null;
		for (int w = 0; w <= world && w < God.arcadeData.Count; w++) {
			foreach (Match am in God.arcadeData[w].Matches) {
				if (am != null && am.MatchData.matchType == MatchData.MatchType.ShootContest)
					template = am.MatchData;
			}
		}
		MatchData md = God.gameStates.LoadStateFromJson<MatchData>(God.gameStates.GetAsString(template));
		md.GameType = MatchData.EGameType.Multiplayer;
		md.Result = null;
		md.Ghost = null;
		md.EnemyPlayer = null;
		return md;
	}
}
