using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// The match scenes. Every one holds Game with what its states read: the court (LocationLoader),
/// the hoop with its scoring trigger, the players with their balls, the camera with its states, the
/// replay and the match HUD (UIGameManager) with the results screen. The court runs along +z from
/// the basket, which hangs at BasketSpot facing the players.
/// </summary>
public static partial class Scenes {

	static readonly Vector3 BasketSpot = new Vector3(0f, 3.05f, 0f);

	static void BuildSinglePlayer() {
		MatchScene(Game.GAME_TYPE.SINGLEPLAYER);
	}

	/// <summary>
	/// The parts every match scene shares, with the user's player in Team1 and nobody in Team2;
	/// the builder of each mode adds the rest (the roulette has no match HUD).
	/// </summary>
	static Game MatchScene(Game.GAME_TYPE type, bool hud = true) {
		Game game = Node<Game>("Game");
		game.gameType = type;
		game.matBall = Resources.Load<Material>("Materials/Ball");
		game.Team2 = new PlayerStateController[0];
		game.vignetting = Inactive(Node("Vignetting"));

		Locations("Location");
		Hoop(game);
		game.startingShoot1 = Spot("StartingShoot1", new Vector3(0f, 0f, 4.5f));
		game.startingShoot2 = Spot("StartingShoot2", new Vector3(-2f, 0f, 4.5f));
		game.freeThrowPosition1 = Spot("FreeThrow1", new Vector3(0.5f, 0f, 4.2f));
		game.freeThrowPosition2 = Spot("FreeThrow2", new Vector3(-0.5f, 0f, 4.2f));
		game.freeThrowPositionCenter = Spot("FreeThrowCenter", new Vector3(0f, 0f, 4.2f));

		PlayerStateController user = Shooter("Player1", new Vector3(3f, 0f, 8f), 3);
		game.Team1 = new PlayerStateController[] { user };
		game.cutscene1 = user.GetComponent<CutSceneMaker>();
		game.cutscene2 = Node<CutSceneMaker>("Cutscene2");

		game.cameraController = MatchCamera();
		game.replay = Node<Replay>("Replay");
		if (hud) {
			game.uiGame = MatchUI();
		}
		return game;
	}

	static Transform Spot(string name, Vector3 position) {
		Transform t = Node(name).transform;
		t.position = position;
		return t;
	}

	/// <summary>
	/// The board, the rim (a ring of small spheres the ball bounces on, named "aro") and the scoring
	/// trigger "canastaCheck" just under the rim.
	/// </summary>
	static void Hoop(Game game) {
		GameObject hoop = Node("Canasta");
		hoop.transform.position = BasketSpot;
		game.canasta = hoop.transform;

		BoxCollider board = Node<BoxCollider>("tablerocollider", hoop);
		board.gameObject.tag = "tablero";
		board.center = new Vector3(0f, 0.45f, -0.45f);
		board.size = new Vector3(1.8f, 1.05f, 0.05f);
		for (int i = 0; i < 16; i++) {
			float a = i * Mathf.PI / 8f;
			SphereCollider rim = Node<SphereCollider>("aro" + i, hoop);
			rim.radius = 0.025f;
			rim.transform.localPosition = new Vector3(Mathf.Cos(a) * 0.26f, 0f, Mathf.Sin(a) * 0.26f);
		}

		BoxCollider check = Node<BoxCollider>("canastaCheck", hoop);
		check.isTrigger = true;
		check.size = new Vector3(0.3f, 0.1f, 0.3f);
		check.transform.localPosition = new Vector3(0f, -0.15f, 0f);
		check.gameObject.AddComponent<CanastaCheckTrigger>();
		game.canastaCheck = check.gameObject;
	}

	/// <summary>
	/// A player: its closet dresses it with the model of the match's player, and the controller
	/// finds the input, the power slots and the model there. His own balls wait, hidden, to be
	/// taken one after another.
	/// </summary>
	static PlayerStateController Shooter(string name, Vector3 position, int balls) {
		CustomizePlayer closet = PlayerCloset(name);
		GameObject go = closet.gameObject;
		go.transform.position = position;
		go.AddComponent<InputDetection>();
		go.AddComponent<InputManager>();
		go.AddComponent<PowerStateController>();
		go.AddComponent<CutSceneMaker>();
		PlayerStateController p = go.AddComponent<PlayerStateController>();
		p.balls = new Ball[balls];
		for (int i = 0; i < balls; i++) {
			p.balls[i] = MatchBall(name + "Ball" + (i + 1));
		}
		return p;
	}

	static Ball MatchBall(string name) {
		GameObject go = Inactive(Node(name));
		go.AddComponent<MeshRenderer>();
		go.AddComponent<SphereCollider>().radius = 0.12f;
		go.AddComponent<Rigidbody>().isKinematic = true;
		Ball b = go.AddComponent<Ball>();
		b.mat1 = Resources.Load<Material>("Materials/Ball");
		b.matBonus = Resources.Load<Material>("Materials/BallBonus");
		return b;
	}

	/// <summary>
	/// The match camera and its state machine; the intro clips hand over to the game camera when
	/// they end.
	/// </summary>
	static CameraStateController MatchCamera() {
		GameObject go = Node("MainCamera");
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		go.transform.position = new Vector3(0f, 3f, 12f);
		CameraStateController c = go.AddComponent<CameraStateController>();
		Anim(go, new RuntimeAnimatorController("MatchCamera")
			.State("CameraIdle")
			.State("IntroCamera", 3f).Event("IntroCamera", 3f, "EventChangeToGameCamera")
			.State("IntroCameraVS", 3f).Event("IntroCameraVS", 3f, "EventChangeToGameCamera")
			.State("IntroCamera3P", 3f));
		return c;
	}

	/// <summary>
	/// The match HUD: header, score, pause button and screen, shot bar, multiplier, goal bubble,
	/// powers and the results screen.
	/// </summary>
	static UIGameManager MatchUI() {
		GameObject go = Node("UIGame");
		go.AddComponent<Canvas>();
		// The HUD's entry clip hides the loading overlay the last scene left on.
		go.AddComponent<EventsUI>();
		Anim(go, new RuntimeAnimatorController("GameHUD").State("HUDIn").Event("HUDIn", 0f, "HideLoading"));
		UIGameManager ui = go.AddComponent<UIGameManager>();
		TutorialGame tutorial = go.AddComponent<TutorialGame>();
		ui.tutorial = tutorial;
		tutorial.uiGame = ui;
		tutorial.prefabMano = (GameObject)Resources.Load(ManoPath);

		ui.header = Header(Node("Header", go));
		ui.scoreText = Label("TextScore", go);
		ui.possessionFive = Label("TextPossession", go);
		ui.powers = Node("Powers", go);
		ui.powerSlots = new Text[6];
		for (int i = 0; i < ui.powerSlots.Length; i++) {
			ui.powerSlots[i] = Label("TextSlot" + (i + 1), ui.powers);
		}
		tutorial.buttonPause = Btn("ButtonPause", go, ui.OnButtonPause);

		ui.bar = Node<UIGameBar>("Bar", go);
		ui.bar.animator = Anim(ui.bar.gameObject, new RuntimeAnimatorController("Bar")
			.State("BarDisabled").State("BarIn", 0.3f, true).State("BarInRight", 0.3f, true)
			.Trigger("In", "BarIn").And("left", RuntimeAnimatorController.Condition.True)
			.Trigger("In", "BarInRight").And("left", RuntimeAnimatorController.Condition.False)
			.Trigger("Out", "BarDisabled"));

		ui.multiplier = Node<UIMultiplier>("Multiplier", go);
		ui.multiplier.colorMin = Color.white;
		ui.multiplier.colorMax = Color.red;
		ui.multiplier.animator = Anim(ui.multiplier.gameObject, new RuntimeAnimatorController("Multiplier")
			.State("multiplierDisabled").Active("multiplierDisabled", "Badge", false)
			.State("multiplierShow", 0.4f, false, null, "multiplierStay").Active("multiplierShow", "Badge", true)
			.State("multiplierStay", 1f, true).Active("multiplierStay", "Badge", true)
			.State("multiplierHide", 0.4f, false, null, "multiplierDisabled"));
		GameObject badge = Node("Badge", ui.multiplier.gameObject);
		ui.multiplier.textMultiplier = Label("TextMultiplier", badge);
		ui.multiplier.animatorText = Anim(ui.multiplier.textMultiplier.gameObject, new RuntimeAnimatorController("MultiplierText")
			.State("Still").State("multiplierTextExplosion", 0.5f, true));

		ui.bubbleBox = Node<UIGameBubbleBox>("BubbleBox", go);
		ui.bubbleBox.animator = Anim(ui.bubbleBox.gameObject, new RuntimeAnimatorController("BubbleBox")
			.State("BBDisabled").Active("BBDisabled", "Bubble", false)
			.State("BBIntroGo", 3.5f).Active("BBIntroGo", "Bubble", true)
			.Event("BBIntroGo", 0.5f, "SetCountInt", 3).Event("BBIntroGo", 1.5f, "SetCountInt", 2)
			.Event("BBIntroGo", 2.5f, "SetCountInt", 1).Event("BBIntroGo", 3.5f, "EventStartGame"));
		GameObject bubble = Node("Bubble", ui.bubbleBox.gameObject);
		ui.bubbleBox.textCount = Label("TextCount", bubble);
		ui.bubbleBox.textInfo = Label("TextGoal", bubble);

		ui.pause = PauseScreen(go);
		ui.missionComplete = MissionComplete(go, ui.header, tutorial);
		return ui;
	}

	/// <summary>
	/// The balances on go: coins, gems, lives and the time to the next one, the roulette balls.
	/// </summary>
	static UIHeader Header(GameObject go) {
		UIHeader h = go.AddComponent<UIHeader>();
		h.textSoftCurrency = Label("TextCoins", go);
		h.textHardCurrency = Label("TextGems", go);
		h.textLifes = Label("TextLives", go);
		h.textLifesTime = Label("TextLivesTime", go);
		h.textGoodBalls = Label("TextGoldBalls", go);
		h.textBadBalls = Label("TextSilverBalls", go);
		return h;
	}

	/// <summary>
	/// The pause screen: its panel shows the mission and the buttons; the end of "PauseOut" resumes.
	/// </summary>
	static UIPause PauseScreen(GameObject parent) {
		UIPause p = Node<UIPause>("Pause", parent);
		GameObject go = p.gameObject;
		p.animator = Anim(go, new RuntimeAnimatorController("Pause")
			.State("PauseDisabled").Active("PauseDisabled", "Panel", false)
			.State("PauseIn", 0.3f, true).Active("PauseIn", "Panel", true)
			.State("PauseOut", 0.3f, false, null, "PauseDisabled").Event("PauseOut", 0.3f, "OnEventStartResumCountDown"));
		GameObject panel = Inactive(Node("Panel", go));
		p.header = Header(Node("Header", panel));
		p.textMissionName = Label("TextMission", panel);
		p.textMissionDes = Label("TextMissionDescription", panel);
		Btn("ButtonContinue", panel, p.OnButtonContinue);
		p.buttonRetry = Btn("ButtonRetry", panel, p.OnbuttonRetry).gameObject;
		p.goCostLifes = Node("CostLives", p.buttonRetry);
		p.textCostLifes = Label("Text", p.goCostLifes);
		Btn("ButtonExit", panel, p.OnButtonExit);
		return p;
	}

	/// <summary>
	/// The results screen, hidden until an end state shows it: mission, score, medals, rewards, the
	/// friends ranking and the footer buttons. Its entry clip starts the rewards; "ToSocial" fills
	/// the ranking.
	/// </summary>
	static UIMissionComplete MissionComplete(GameObject parent, UIHeader header, TutorialGame tutorial) {
		GameObject go = Inactive(Node("MissionComplete", parent));
		UIMissionComplete mc = go.AddComponent<UIMissionComplete>();
		mc.header = header;
		mc.animator = Anim(go, new RuntimeAnimatorController("MissionComplete")
			.State("MCIn", 4f, false, null, "MCIdle").Event("MCIn", 4f, "Begin").State("MCIdle", 1f, true)
			.State("ToSocial", 0.5f).Active("ToSocial", "Social", true).Event("ToSocial", 0.5f, "FillSocial"));
		mc.textMissionName = Label("TextMission", go);
		mc.textLabelScore = Label("TextLabelScore", go, "Score");
		mc.PScore = Inactive(Node("PScore", go));
		mc.BgScore = Inactive(Node("BgScore", go));
		mc.textScoreNumber = Inactive(Label("TextScore", go).gameObject).GetComponent<Text>();
		mc.medallaBronze = Medal("MedalBronze", go, "Bronze");
		mc.medallaSilver = Medal("MedalSilver", go, "Silver");
		mc.medallaGold = Medal("MedalGold", go, "Gold");
		mc.goYouLoose = Label("TextYouLose", go, "Mission failed").gameObject;
		mc.boxRewards = Node("Rewards", go);
		mc.reward = Node<UIMCReward>("Reward", mc.boxRewards);
		mc.reward.items = new UIMCRewardItem[3];
		for (int i = 0; i < mc.reward.items.Length; i++) {
			mc.reward.items[i] = RewardItem("Item" + (i + 1), mc.reward.gameObject, header);
		}
		mc.achievement = Node<UIMCAchievment>("Achievement", go);

		GameObject social = Inactive(Node("Social", go));
		mc.textLabelShareIt = Label("TextShare", social, "Share it");
		mc.goButtonFB = Btn("ButtonShareFacebook", social, mc.OnButtonFBClicked).gameObject;
		mc.goButtonGoogle = Btn("ButtonShareGoogle", social, mc.OnButtonGPlusClicked).gameObject;
		mc.buttonConnectFB = Btn("ButtonConnectFacebook", social, mc.OnButtonConnectFB).gameObject;
		mc.imageRetry = Inactive(Node<Image>("ImageRival", social).gameObject);
		mc.uiFriends = new UIMCFriend[4];
		for (int i = 0; i < mc.uiFriends.Length; i++) {
			UIMCFriend f = Inactive(Node("Friend" + (i + 1), social)).AddComponent<UIMCFriend>();
			f.textName = Label("TextName", f.gameObject);
			f.textPosition = Label("TextPosition", f.gameObject);
			f.textScore = Label("TextScore", f.gameObject);
			f.me = Inactive(Node("Me", f.gameObject));
			f.rival = Inactive(Node("Rival", f.gameObject));
			mc.uiFriends[i] = f;
		}

		GameObject footer = Node("Footer", go);
		mc.animatorFooter = Anim(footer, new RuntimeAnimatorController("MissionCompleteFooter")
			.State("MCFooterDisabled").Active("MCFooterDisabled", "Buttons", false)
			.State("MCFooterIn", 0.3f, true).Active("MCFooterIn", "Buttons", true).Active("MCFooterIn", "Buttons/ButtonRetry", true)
			.State("MCFooterIn2", 0.3f, true).Active("MCFooterIn2", "Buttons", true).Active("MCFooterIn2", "Buttons/ButtonRetry", false));
		GameObject buttons = Inactive(Node("Buttons", footer));
		mc.buttonContinue = Btn("ButtonContinue", buttons, mc.OnButtonContinue);
		tutorial.rectContinueMissionCompleted = (RectTransform)mc.buttonContinue.transform;
		tutorial.buttonRetry1 = Btn("ButtonRetry", buttons, mc.Onbuttonretry);
		mc.costRetry = Node("CostLives", tutorial.buttonRetry1.gameObject);
		mc.textCostRetry = Label("Text", mc.costRetry);
		mc.buttonRetrySmall = Btn("ButtonRetrySmall", buttons, mc.Onbuttonretry);
		tutorial.buttonRetry2 = mc.buttonRetrySmall;
		mc.costRetrySmall = Node("CostLives", mc.buttonRetrySmall.gameObject);
		mc.textCostRetrySmall = Label("Text", mc.costRetrySmall);
		mc.buttonChallenge = Btn("ButtonChallenge", buttons, mc.OnButtonRival);
		return mc;
	}

	static Animator Medal(string name, GameObject parent, string label) {
		GameObject go = Inactive(Node(name, parent));
		Label("Text", go, label);
		return Anim(go, new RuntimeAnimatorController("Medal").State("MedalIn", 0.5f));
	}

	/// <summary>
	/// A reward tile: its clips send the coins to the header's icons or fill the XP bar.
	/// </summary>
	static UIMCRewardItem RewardItem(string name, GameObject parent, UIHeader header) {
		GameObject go = Node(name, parent);
		Anim(go, new RuntimeAnimatorController("RewardItem")
			.State("Idle")
			.State("softIn", 0.5f).Event("softIn", 0.5f, "PlaySoftTransfer")
			.State("HardIn", 0.5f).Event("HardIn", 0.5f, "PlayHardTransfer")
			.State("XPIn", 0.5f).Event("XPIn", 0.5f, "PlayXPGain")
			.State("MCRewardItemXPWaitingForRankUp", 1f, true)
			.State("MCRewardItemXPRankUp", 0.5f).Event("MCRewardItemXPRankUp", 0.5f, "OnFillRankup"));
		UIMCRewardItem item = go.AddComponent<UIMCRewardItem>();
		item.iconSoft = header.textSoftCurrency.gameObject;
		item.iconHard = header.textHardCurrency.gameObject;
		item.goSoft = Node("Soft", go);
		item.softImgs = Coins("Coin", item.goSoft);
		item.sText = Label("Text", item.goSoft);
		item.goHard = Node("Hard", go);
		item.hardImgs = Coins("Gem", item.goHard);
		item.hText = Label("Text", item.goHard);
		item.goXP = Node("XP", go);
		item.xpGain = Label("TextXP", item.goXP);
		item.xpPrevLvl = Label("TextLevel", item.goXP);
		item.xpNextLvl = Label("TextNextLevel", item.goXP);
		item.xpGORankUp = Inactive(Node("RankUp", item.goXP));
		item.xpGOLevelUp = Inactive(Node("LevelUp", item.goXP));
		Btn("ButtonRankUp", item.xpGORankUp, item.OnButtonRankUp);
		item.unlockedItemText = Label("TextUnlocked", item.goXP);
		return item;
	}

	static Image[] Coins(string name, GameObject parent) {
		Image[] coins = new Image[5];
		for (int i = 0; i < coins.Length; i++) {
			coins[i] = Inactive(Node<Image>(name + (i + 1), parent).gameObject).GetComponent<Image>();
		}
		return coins;
	}
}
