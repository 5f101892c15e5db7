using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Everything saved about the user (prefs "usuari", and the copy uploaded to the server): team,
/// profile, coins, lives, consumables, rewards waiting to be worn, arcade results, achievements
/// and tutorial phase. Json.NET reads it back, so collections are only created in CreateUser.
/// </summary>
public class UserData {

	public string saveName;
	public int versionNumber;
	/// <summary>
	/// Server time (Unix seconds) of the last daily check-in.
	/// </summary>
	public long thisTimeCheckin;

	public ProfileData Perfil;
	public Team userTeam;
	public Tutorial.ETutorialState tutorialState;

	public int SoftCurrency { get; set; }
	public int HardCurrency { get; set; }
	public int GoodRouletteBalls { get; set; }
	public int BadRouletteBalls { get; set; }

	/// <summary>
	/// Consumables held, one entry per ItemConsumable.EItemConsumable in enum order (index 4 is the
	/// max-lives upgrade).
	/// </summary>
	public List<ItemConsumable> Items;
	/// <summary>
	/// Levels of the user's powers, indexed like PowerUpData.powerUps; 0 is the first level.
	/// </summary>
	public int[] powerupLevels;
	/// <summary>
	/// Best result of each won arcade match, by mission number.
	/// </summary>
	public Dictionary<int, MatchResult> CampaignResults;
	/// <summary>
	/// Achievement id to state (Logros: done, paid).
	/// </summary>
	public Dictionary<string, int> LogrosDone { get; set; }
	/// <summary>
	/// Clothing ids won (roulette, events, gifts) and not yet given to a player; an id won twice
	/// is listed twice.
	/// </summary>
	public List<int> rewardedItems;

	/// <summary>
	/// Lives as saved; read them through Lifes, which first adds the lives regained since.
	/// </summary>
	public int lifes;
	/// <summary>
	/// Server-synchronised time (Unix seconds) from which the next life is counted.
	/// </summary>
	public long lifesCheckin;
	public int givenLifes;

	/// <summary>
	/// First-run user: one new bronze player in an open first slot (of five), a full set of
	/// lives, the soft coins of the tutorial's first draft (a bronze player), the five consumable
	/// kinds at 0, powers at their first level and the tutorial at its start.
	/// </summary>
	public void CreateUser() {
		Perfil = new ProfileData();
		userTeam = new Team();
		userTeam.players = new Player[5];
		userTeam.players[0] = new Player().createBronzePlayer();
		userTeam.teamLevel = 1;
		tutorialState = Tutorial.ETutorialState.T_FASE1;

		SoftCurrency = StoreValues.PURCHASE_PLAYER[0].val;
		HardCurrency = 0;
		lifes = God.maxLifes;
		lifesCheckin = GameStates.toTime(God.getNow());

		Items = new List<ItemConsumable>();
		Items.Add(new ItemConsumable(ItemConsumable.EItemConsumable.IC_2X, "consum_x2", StoreValues.CONSUMABLE_2X, 0));
		Items.Add(new ItemConsumable(ItemConsumable.EItemConsumable.IC_PRECISION, "consum_prec", StoreValues.CONSUMABLE_PRECISION, 0));
		Items.Add(new ItemConsumable(ItemConsumable.EItemConsumable.IC_SPEED, "consum_speed", StoreValues.CONSUMABLE_SPEED, 0));
		Items.Add(new ItemConsumable(ItemConsumable.EItemConsumable.IC_LIFE_RESTORE, "consum_refill", StoreValues.CONSUMABLE_LIFE_RESTORE, 0));
		Items.Add(new ItemConsumable(ItemConsumable.EItemConsumable.IC_MAX_LIFE, "consum_max_lifes", new StoreValues.Price(StoreValues.CoinType.HardCoin, 0), 0));

		powerupLevels = new int[PowerUpData.powerUps.Length];
		CampaignResults = new Dictionary<int, MatchResult>();
		LogrosDone = new Dictionary<string, int>();
		rewardedItems = new List<int>();
	}

	public void generateUniqueSaveName() {
		saveName = GameStates.toTime(DateTime.Now) + "-" + UnityEngine.Random.Range(0, 1000000000);
	}

	/// <summary>
	/// Brings the lives up to date; called at start and after each server check-in, which moves
	/// God.getNow() onto server time.
	/// </summary>
	public void initTiming() {
		updateLifes();
	}

	/// <summary>
	/// Lives now: below God.maxLifes one comes back every God.timePerLife seconds, never past the
	/// maximum; gifts may go past it. Reading also refreshes God.remainingTimePerLife, the seconds
	/// left to the next life.
	/// </summary>
	[JsonIgnore]
	public int Lifes {
		get {
			updateLifes();
			return lifes;
		}
		set {
			updateLifes();
			lifes = value;
		}
	}

	/// <summary>
	/// Spends n lives (not below 0) and saves the user; the next life starts counting at once when
	/// the lives were full.
	/// </summary>
	public void SpendLife(int n) {
		updateLifes();
		lifes = Mathf.Max(0, lifes - n);
		God.gameStates.saveUser();
	}

	/// <summary>
	/// While the lives are full (or the clock went back) the count restarts from now, so a life
	/// spent later starts a whole timePerLife.
	/// </summary>
	private void updateLifes() {
		long now = GameStates.toTime(God.getNow());
		if (lifes < God.maxLifes && now > lifesCheckin) {
			long gained = (now - lifesCheckin) / God.timePerLife;
			if (gained > 0) {
				lifes = (int)Math.Min(God.maxLifes, lifes + gained);
				lifesCheckin += gained * God.timePerLife;
			}
		}
		if (lifes >= God.maxLifes || lifesCheckin > now) {
			lifesCheckin = now;
		}
		God.lastTimeCheckin = (int)now;
		God.acumulatedTime = (int)(now - lifesCheckin);
		God.remainingTimePerLife = God.timePerLife - God.acumulatedTime;
	}

	public int getGivenLifes() {
		return givenLifes;
	}

	public void setGivenLifes(int n) {
		givenLifes = n;
	}

	public void changeCurrency(bool isHard, int delta) {
		if (isHard) {
			HardCurrency += delta;
		} else {
			SoftCurrency += delta;
		}
	}

	/// <summary>
	/// One more of that consumable, and saves the user; a life refill fills the lives at once.
	/// </summary>
	public void AddConsumableItem(ItemConsumable.EItemConsumable type) {
		if (type == ItemConsumable.EItemConsumable.IC_LIFE_RESTORE) {
			Lifes = Mathf.Max(Lifes, God.maxLifes);
		} else if ((int)type >= 0 && (int)type < Items.Count) {
			Items[(int)type].Quantity++;
		}
		God.gameStates.saveUser();
	}

	/// <summary>
	/// Keeps a won clothing item until a player is given it; id 0 (no item) is ignored.
	/// </summary>
	public void RewardNewItem(int itemId) {
		if (itemId <= 0) {
			return;
		}
		rewardedItems.Add(itemId);
		God.gameStates.saveUser();
	}

	public bool hasRewardedItem(int itemId) {
		return rewardedItems != null && rewardedItems.Contains(itemId);
	}

	public void ConsumeRewardedItem(int itemId) {
		rewardedItems.Remove(itemId);
		God.gameStates.saveUser();
	}

	/// <summary>
	/// Adds legendary player n of LegendaryPlayerData (0-based) to the team: a gold player of rank
	/// Legend with that model, name and number. Nothing when n is unknown or the team is full.
	/// </summary>
	public void RewardNewLegendaryPlayer(int n) {
		if (n < 0 || n >= LegendaryPlayerData.models.Length) {
			return;
		}
		Player p = new Player().createGoldPlayer();
		p.rank = Player.playerRank.Legend;
		p.avatar.model = LegendaryPlayerData.models[n];
		p.avatar.name = p.name = LegendaryPlayerData.names[n];
		p.avatar.number = p.numero = LegendaryPlayerData.numbers[n];
		p.setDefaultStats();
		p.setMasteryStats();
		userTeam.addPlayer(p);
	}

	/// <summary>
	/// Sets every team player's powers to the user's level of that power (PowerUp.level is
	/// 1-based).
	/// </summary>
	public void updatePlayerPowerups() {
		foreach (Player p in userTeam.players) {
			if (p == null || p.activePowers == null) {
				continue;
			}
			foreach (PowerUp power in p.activePowers) {
				if (power == null) {
					continue;
				}
				for (int k = 0; k < PowerUpData.powerUps.Length && k < powerupLevels.Length; k++) {
					if (PowerUpData.powerUps[k].powerType == power.powerType) {
						power.level = powerupLevels[k] + 1;
					}
				}
			}
		}
	}
}
