/*
 * Builds the main menu scene in code: a menu root, the main camera with its zoom Animator, a
 * textured backdrop, the 3D campaign road and a canvas whose header, body and footer each get an
 * Animator. BuildMainMenu creates each screen's objects under Body and Footer and registers them
 * with UIHome as HomeScreen entries. It wires each button to a screen script method, then to a
 * change of the shared "Screen" int through SetAnimatorInt. The per-screen Build methods fill in
 * labels, images and buttons, and take the shared nav, tabs and TutorialFooter so footer buttons
 * land on that one tutorial component. MenuAnimator reads menuScreens and menuStates in step, so
 * an index in one must name the same screen as in the other.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// The main menu scene: the 3D campaign road (MainArcadeController) with its camera and backdrop,
/// and the menu UI (UIHome). The UI has a header, a body and a footer, each with an Animator whose
/// int "Screen" holds the EHomeSrcreen shown; the buttons set it (SetAnimatorInt), the body's
/// "...In" state of that screen sends it back to UIHome through EventsUI, and UIHome shows the
/// screen's body and footer objects. God, the popups and the avatar renderer come from the first
/// scene and are kept.
/// </summary>
public static partial class Scenes {

	/// <summary>
	/// The screens of the menu and their body states ("...In"); the footer's states are the same
	/// with "Footer" before.
	/// </summary>
	static readonly EHomeSrcreen[] menuScreens = {
		EHomeSrcreen.HS_ARCADE, EHomeSrcreen.HS_GLORY, EHomeSrcreen.HS_PLAYER_SELECT, EHomeSrcreen.HS_GLOBAL_EVENTS,
		EHomeSrcreen.HS_MULTIPLAYER, EHomeSrcreen.HS_TEAM_MANAGER, EHomeSrcreen.HS_PLAYER_EDIT, EHomeSrcreen.HS_PLAYER_POWER_UPS,
		EHomeSrcreen.HS_PLAYER_DRAFT, EHomeSrcreen.HS_LEGENDARY_DRAFT, EHomeSrcreen.HS_DAILY_MISSIONS, EHomeSrcreen.HS_MAIL,
		EHomeSrcreen.HS_ACHIEVEMENTS, EHomeSrcreen.HS_OPTIONS };
	/// <summary>
	/// Parallel to menuScreens: MenuAnimator reads both at the same index i, so the two arrays must
	/// keep one order and menuStates needs at least as many entries (both hold 14). Index 3, for
	/// example, pairs HS_GLOBAL_EVENTS with "EventsIn".
	/// </summary>
	static readonly string[] menuStates = {
		"ArcadeIn", "GloryIn", "PlayerSelectIn", "EventsIn",
		"MultiplayerIn", "TeamManagerIn", "PlayerEditIn", "PowerUpsIn",
		"PlayerDraftIn", "LegendaryDraftIn", "DailyMissionsIn", "MailIn",
		"AchievementsIn", "OptionsIn" };

	/// <summary>
	/// Runs top to bottom in one pass. Objects built early (mainCamera, tutorialCamera, cameraAnim,
	/// arcade, nav, tabs, gates) are captured by button lambdas and Build helpers further down, so
	/// they must exist before the code that wires them.
	/// </summary>
	static void BuildMainMenu() {
		Node<MainMenuController>("MainMenu");

		GameObject cameraGo = Node("MainCamera");
		// The MainCamera tag lets Camera.main find this camera.
		cameraGo.tag = "MainCamera";
		cameraGo.AddComponent<Camera>();
		CameraMainController mainCamera = cameraGo.AddComponent<CameraMainController>();
		TutorialMainCamera tutorialCamera = cameraGo.AddComponent<TutorialMainCamera>();
		// The two team zoom states last 0.5 each; this Animator is passed to BuildPlayerEdit,
		// which stores it as the edit screen's camera_anim.
		Animator cameraAnim = Anim(cameraGo, new RuntimeAnimatorController("MainCamera")
			.State("cam_main_idle").State("cam_main_team_zoom_in", 0.5f).State("cam_main_team_zoom_out", 0.5f));

		MainBackgroundImage backdrop = Node<MainBackgroundImage>("Backdrop");
		backdrop.pathForSwag = "Textures/Menu/slums";
		backdrop.pathForNewStreet = "Textures/Menu/streetNew";
		backdrop.pathForStreet = "Textures/Menu/street";
		backdrop.pathForGym = "Textures/Menu/gym";
		backdrop.pathForPAvillion = "Textures/Menu/pavilion";
		// The backdrop gets its own InputManager and MeshRenderer on the same object as its
		// script.
		backdrop.input = backdrop.gameObject.AddComponent<InputManager>();
		backdrop.planeRenderer = backdrop.gameObject.AddComponent<MeshRenderer>();

		// The road is built before the UI because uiGlory, BuildPlayerSelect and the road arrows
		// all take this instance.
		MainArcadeController arcade = ArcadeRoad();

		// UIHome first: its Awake hides every screen before the screens' own scripts wake.
		GameObject ui = Node("UI");
		UIHome home = ui.AddComponent<UIHome>();
		ui.AddComponent<Canvas>();
		// nav is the single SetAnimatorInt that every navigation lambda below calls; its key and
		// its header, body and footer Animators are set once those exist.
		SetAnimatorInt nav = ui.AddComponent<SetAnimatorInt>();
		// tabs sets the float "Tab" on body and footer; the powers and items footer buttons pass 0
		// and 1.
		SetAnimatorFloat tabs = ui.AddComponent<SetAnimatorFloat>();

		GameObject header = Node("Header", ui);
		GameObject body = Node("Body", ui);
		GameObject footer = Node("Footer", ui);
		// The header Animator gets no controller (null), while body and footer get generated menu
		// controllers, and only the body's carries events.
		home.animHeader = Anim(header, null);
		home.animBody = Anim(body, MenuAnimator("HomeBody", "", true));
		home.animFooter = Anim(footer, MenuAnimator("HomeFooter", "Footer", false));
		// EventsUI has to sit on Body, the object of the Animator whose states fire HideLoading
		// and UpdateDataBody, since Unity sends animation events to components on that GameObject.
		body.AddComponent<EventsUI>();
		nav.key = "Screen";
		nav.bodyanimator = home.animBody;
		nav.footerAnimator = home.animFooter;
		nav.headerAnimator = home.animHeader;
		tabs.keyBody = tabs.keyFooter = "Tab";
		tabs.animBody = home.animBody;
		tabs.animFooter = home.animFooter;
		// gates is the one TutorialFooter that collects footer buttons from every screen; the
		// Build methods receive it and fill its fields.
		TutorialFooter gates = footer.AddComponent<TutorialFooter>();

		// Header: the balances, the gem shop and the options.
		UIHeader uiHeader = Header(header);
		home.uiHeader = uiHeader;

		// The screens: body objects under Body, footer groups under Footer.
		UIArcade uiArcade = Node<UIArcade>("Arcade", body);
		UIGlory uiGlory = Node<UIGlory>("Glory", body);
		UIPlayerSelect uiSelect = Node<UIPlayerSelect>("PlayerSelect", body);
		UIEvents uiEvents = Node<UIEvents>("Events", body);
		UIMultiplayer uiMulti = Node<UIMultiplayer>("Multiplayer", body);
		UITeamManager uiTeam = Node<UITeamManager>("Team", body);
		UIPlayerEdit uiEdit = Node<UIPlayerEdit>("PlayerEdit", body);
		UIPlayerPowerUps uiPowerUps = Node<UIPlayerPowerUps>("PowerUps", body);
		UIPlayerDraft uiDraft = Node<UIPlayerDraft>("Draft", body);
		UILegendaryDraft uiLegend = Node<UILegendaryDraft>("Legendary", body);
		// Daily missions has no screen script in the body, only a plain object; its logic sits on
		// the footer's UIFooMissions.
		GameObject missions = Node("Missions", body);
		UIMail uiMail = Node<UIMail>("Mail", body);
		UIAchievements uiAchievements = Node<UIAchievements>("Achievements", body);
		UIOptions uiOptions = Node<UIOptions>("Options", body);

		GameObject footArcade = Node("FooterArcade", footer);
		GameObject footGlory = Node("FooterGlory", footer);
		GameObject footSelect = Node("FooterPlayerSelect", footer);
		GameObject footTeam = Node("FooterTeam", footer);
		GameObject footEdit = Node("FooterPlayerEdit", footer);
		UIFooMissions footMissions = Node<UIFooMissions>("FooterMissions", footer);
		GameObject footDraft = Node("FooterDraft", footer);

		// UIHome gets direct references to only these eight screens; the others reach it only
		// through screens below.
		home.uiArcade = uiArcade;
		home.uiGlory = uiGlory;
		home.uiPlayerSelect = uiSelect;
		home.uiEvents = uiEvents;
		home.uiMultiplayer = uiMulti;
		home.uiTeamManager = uiTeam;
		home.uiLegendaryDraft = uiLegend;
		home.uiMail = uiMail;
		// One entry per value of menuScreens, in the same order, each listing the body object and,
		// where the screen has one, its footer group. Events, multiplayer, power ups, legendary,
		// mail, achievements and options have no footer and pass a single object.
		home.screens = new UIHome.HomeScreen[] {
			HomeScreen(EHomeSrcreen.HS_ARCADE, uiArcade.gameObject, footArcade),
			HomeScreen(EHomeSrcreen.HS_GLORY, uiGlory.gameObject, footGlory),
			HomeScreen(EHomeSrcreen.HS_PLAYER_SELECT, uiSelect.gameObject, footSelect),
			HomeScreen(EHomeSrcreen.HS_GLOBAL_EVENTS, uiEvents.gameObject),
			HomeScreen(EHomeSrcreen.HS_MULTIPLAYER, uiMulti.gameObject),
			HomeScreen(EHomeSrcreen.HS_TEAM_MANAGER, uiTeam.gameObject, footTeam),
			HomeScreen(EHomeSrcreen.HS_PLAYER_EDIT, uiEdit.gameObject, footEdit),
			HomeScreen(EHomeSrcreen.HS_PLAYER_POWER_UPS, uiPowerUps.gameObject),
			HomeScreen(EHomeSrcreen.HS_PLAYER_DRAFT, uiDraft.gameObject, footDraft),
			HomeScreen(EHomeSrcreen.HS_LEGENDARY_DRAFT, uiLegend.gameObject),
			HomeScreen(EHomeSrcreen.HS_DAILY_MISSIONS, missions, footMissions.gameObject),
			HomeScreen(EHomeSrcreen.HS_MAIL, uiMail.gameObject),
			HomeScreen(EHomeSrcreen.HS_ACHIEVEMENTS, uiAchievements.gameObject),
			HomeScreen(EHomeSrcreen.HS_OPTIONS, uiOptions.gameObject) };

		// Header buttons are stored on a TutorialHeader, as footer buttons are on gates.
		TutorialHeader headerGates = header.AddComponent<TutorialHeader>();
		headerGates.butUplay = Btn("ButtonGems", header, () => UIGenericPopup.Instance.ShowShop());
		// Opening options from the header first notifies uiArcade, then moves Screen to
		// HS_OPTIONS.
		headerGates.butMenu = Btn("ButtonOptions", header, () => { uiArcade.buttonOptions(); nav.ChangeInt((int)EHomeSrcreen.HS_OPTIONS); });

		// Home: the way to every other screen.
		GameObject go = uiArcade.gameObject;
		TutorialArcadeBody arcadeTutorial = go.AddComponent<TutorialArcadeBody>();
		uiArcade.tutorial = arcadeTutorial;
		arcadeTutorial.flashIcon = Node<Image>("TutorialFlash", go).gameObject;
		// Play runs three steps in order: the arcade screen's handler, the camera's play reaction,
		// then the switch to the road (HS_GLORY).
		Btn("ButtonPlay", go, () => { uiArcade.buttonPlay(); mainCamera.OnButtonPlay(); nav.ChangeInt((int)EHomeSrcreen.HS_GLORY); });
		// b is reused for buttons whose children the arcade screen needs: the time image and label
		// sit under the events and multiplayer buttons.
		Button b = Btn("ButtonEvents", go, () => { uiArcade.buttonEvents(); nav.ChangeInt((int)EHomeSrcreen.HS_GLOBAL_EVENTS); });
		uiArcade.imageEventsTime = Node<Image>("EventsTime", b.gameObject);
		uiArcade.textEventsTime = Label("TextEventsTime", b.gameObject);
		b = Btn("ButtonMultiplayer", go, () => { uiArcade.buttonMultiplayer(); nav.ChangeInt((int)EHomeSrcreen.HS_MULTIPLAYER); });
		uiArcade.imageMultiplayerTime = Node<Image>("MultiplayerTime", b.gameObject);
		uiArcade.textMultiplayerTime = Label("TextMultiplayerTime", b.gameObject);
		Btn("ButtonTeam", go, () => { uiArcade.buttonTeam(); nav.ChangeInt((int)EHomeSrcreen.HS_TEAM_MANAGER); });
		b = Btn("ButtonMissions", go, () => { uiArcade.buttonMissions(); nav.ChangeInt((int)EHomeSrcreen.HS_DAILY_MISSIONS); });
		// The alert is a second button nested in the missions button and starts hidden; both lead
		// to daily missions but call different uiArcade handlers.
		uiArcade.missionsIcon = Inactive(Btn("ButtonMissionAlert", b.gameObject, () => { uiArcade.buttonAlertMission(); nav.ChangeInt((int)EHomeSrcreen.HS_DAILY_MISSIONS); }).gameObject);
		Btn("ButtonAchievements", go, () => { uiArcade.buttonAchievements(); nav.ChangeInt((int)EHomeSrcreen.HS_ACHIEVEMENTS); });
		// These two buttons call out through God and change no Screen value.
		Btn("ButtonCorporative", go, () => { uiArcade.buttonCorporative(); God.web.loadRenmetra(); });
		Btn("ButtonFriends", go, () => { uiArcade.buttonFriends(); God.facebookSwipe.Invite(); });
		// The home screen's footer buttons go into gates, not into uiArcade.
		gates.butMailArcade = Btn("ButtonMail", footArcade, () => { uiArcade.buttonMailbox(); nav.ChangeInt((int)EHomeSrcreen.HS_MAIL); });
		// The shop of the home footer is the power-up upgrades; its alert says one can be bought.
		gates.butShopArcade = Btn("ButtonShop", footArcade, () => { uiArcade.buttonShop(); nav.ChangeInt((int)EHomeSrcreen.HS_PLAYER_POWER_UPS); });
		uiArcade.shopAlert = Node<Image>("ShopAlert", gates.butShopArcade.gameObject);

		// Road to glory: the campaign header and arrows over the 3D road.
		go = uiGlory.gameObject;
		// The road screen drives the same arcade instance built by ArcadeRoad, which also feeds
		// player select.
		uiGlory.mainArcade = arcade;
		uiGlory.textCampaignName = Label("TextCampaignName", go);
		uiGlory.textCampaignNumber = Label("TextCampaignNumber", go);
		uiGlory.textProgress = Label("TextProgress", go);
		TutorialArrowSwipe arrows = go.AddComponent<TutorialArrowSwipe>();
		// Named as the swipes they stand for: left brings the next campaign, right the previous.
		arrows.butArrowLeft = Btn("ButtonLeft", go, arcade.LeftSwipe);
		arrows.butArrowRight = Btn("ButtonRight", go, arcade.RightSwipe);
		// Back from the road tells the tutorial camera first, then returns Screen to HS_ARCADE.
		gates.butBackGlory = Btn("ButtonBack", footGlory, () => { tutorialCamera.OnBackFromGlory(); nav.ChangeInt((int)EHomeSrcreen.HS_ARCADE); });

		// The remaining screens are filled by helpers, each taking only the shared objects it
		// wires.
		BuildPlayerSelect(uiSelect, footSelect, arcade, gates, nav, tabs);
		BuildEvents(uiEvents, nav);
		BuildMultiplayer(uiMulti, nav);
		BuildTeam(uiTeam, uiEdit, uiDraft, footTeam, gates, nav);
		BuildPlayerEdit(uiEdit, footEdit, cameraAnim, gates, nav, tabs);
		// Power ups has no footer group, so its back button sits on the body object.
		Btn("ButtonBack", uiPowerUps.gameObject, GoTo(nav, EHomeSrcreen.HS_ARCADE));
		BuildDraft(uiDraft, uiTeam, footDraft, gates, nav);
		BuildLegendary(uiLegend, nav);

		// Daily missions: the wheel's way and its tutorial.
		gates.buttonBackMission = Btn("ButtonBack", footMissions.gameObject, GoTo(nav, EHomeSrcreen.HS_ARCADE));
		// The wheel button calls footMissions.goToWheel directly and changes no Screen value.
		gates.buttonRuletaMission = Btn("ButtonRoulette", footMissions.gameObject, footMissions.goToWheel);
		footMissions.alertIcon = Node<Image>("Alert", gates.buttonRuletaMission.gameObject).gameObject;
		// Both arrays are sized 3 before the loop fills them; the loop bound and these sizes must
		// agree.
		footMissions.textMissions = new Text[3];
		footMissions.buttonsClaim = new Button[3];
		for (int i = 0; i < 3; i++) {
			// n copies i because a C# for loop shares one variable across iterations: without the
			// copy each lambda would read i after the loop ends, 3, and every claim button would
			// call claimMission(3) instead of 0, 1 or 2.
			int n = i;
			footMissions.textMissions[i] = Label("TextMission" + (i + 1), footMissions.gameObject);
			// Names count from 1 (TextMission1 to TextMission3, ButtonClaim1 to ButtonClaim3)
			// while the claim index n counts from 0.
			footMissions.buttonsClaim[i] = Btn("ButtonClaim" + (i + 1), footMissions.gameObject, () => footMissions.claimMission(n), "Claim");
		}
		TutorialDailyMisisons missionsTutorial = missions.AddComponent<TutorialDailyMisisons>();
		// The cast to GameObject throws InvalidCastException if the loaded asset is another type;
		// a missing asset yields null.
		missionsTutorial.prefabMano = (GameObject)Resources.Load(ManoPath);
		// The cast needs the wheel button's transform to be a RectTransform, or it throws.
		missionsTutorial.rectWheel = (RectTransform)gates.buttonRuletaMission.transform;

		go = uiMail.gameObject;
		Btn("ButtonBack", go, GoTo(nav, EHomeSrcreen.HS_ARCADE));
		uiMail.content = Node("Content", go);
		// boxMessage is a row prefab loaded from Resources, not a scene object; UIMail gets it
		// alongside the Content parent.
		uiMail.boxMessage = (GameObject)Resources.Load(MailRowPath);
		// The empty-state label starts with the text "No messages".
		uiMail.emptyText = Label("TextEmpty", go, "No messages").gameObject;

		go = uiAchievements.gameObject;
		Btn("ButtonBack", go, GoTo(nav, EHomeSrcreen.HS_ARCADE));
		uiAchievements.content = Node("Content", go);
		uiAchievements.boxAchievement = (GameObject)Resources.Load(AchievementRowPath);
		// Both platform achievement buttons are built, and the screen script gets their
		// GameObjects.
		uiAchievements.buttonGoogle = Btn("ButtonGoogle", go, uiAchievements.OnGoogleAchievements).gameObject;
		uiAchievements.buttonIOs = Btn("ButtonGameCenter", go, uiAchievements.OnGamecenterAchievements).gameObject;

		// Options comes last; its helper builds its own back button.
		BuildOptions(uiOptions, nav);
	}

	/// <summary>
	/// params lets each screens entry take a body alone or a body plus a footer:
	/// HomeScreen(HS_MAIL, mailGo) stores a one-element array, HomeScreen(HS_ARCADE, arcadeGo,
	/// footArcade) a two-element one.
	/// </summary>
	static UIHome.HomeScreen HomeScreen(EHomeSrcreen screen, params GameObject[] objects) {
		UIHome.HomeScreen s = new UIHome.HomeScreen();
		s.screen = screen;
		s.objects = objects;
		return s;
	}

	/// <summary>
	/// What the navigation buttons do: the screen's number into the menu Animators.
	/// </summary>
	static UnityAction GoTo(SetAnimatorInt nav, EHomeSrcreen screen) {
		// The lambda captures this call's screen argument, so GoTo(nav, HS_ARCADE) and GoTo(nav,
		// HS_OPTIONS) are separate actions; the enum is cast to int, the value the Screen
		// conditions compare with.
		return () => nav.ChangeInt((int)screen);
	}

	/// <summary>
	/// The controller of the menu body (with events) or footer: an entry state, one "...In" state per
	/// screen entered when "Screen" holds its value, and the way back to the team after a draft.
	/// The body's entry hides the loading overlay the last scene left on, and each of its "...In"
	/// states tells UIHome (EventsUI.UpdateDataBody) which screen is in.
	/// </summary>
	static RuntimeAnimatorController MenuAnimator(string name, string prefix, bool events) {
		// The footer passes prefix "Footer", giving states FooterPreIntro, FooterArcadeIn and so
		// on, so its names never clash with the body's.
		RuntimeAnimatorController c = new RuntimeAnimatorController(name).State(prefix + "PreIntro");
		if (events) {
			// The event is set on "PreIntro" without the prefix, which is the entry state's name
			// only when prefix is empty, as in the body's call.
			c.Event("PreIntro", 0f, "HideLoading");
		}
		for (int i = 0; i < menuScreens.Length; i++) {
			// The state name comes from menuStates[i] and its condition value from menuScreens[i];
			// i = 0 makes ArcadeIn (or FooterArcadeIn), entered when Screen equals (int)HS_ARCADE.
			string state = prefix + menuStates[i];
			c.State(state, 0.5f);
			if (events) {
				// The screen enum travels with the event so UIHome learns which screen came in.
				c.Event(state, 0f, "UpdateDataBody", menuScreens[i]);
			}
			c.Transition(null, state, "Screen", RuntimeAnimatorController.Condition.Equals, (int)menuScreens[i]);
		}
		// Both draft triggers lead to the same TeamManagerIn state with the prefix applied, so the
		// footer goes to FooterTeamManagerIn.
		return c.Trigger("FromPlayerDraft", prefix + "TeamManagerIn").Trigger("FromLegendaryDraft", prefix + "TeamManagerIn");
	}

	/// <summary>
	/// The 3D road: the strip of stages, its camera, the avatar and the spot it takes in player select.
	/// </summary>
	static MainArcadeController ArcadeRoad() {
		MainArcadeController arcade = Node<MainArcadeController>("Arcade3D");
		GameObject go = arcade.gameObject;
		arcade.prefabStreet = StageStreet;
		arcade.prefabStreetNew = StageStreetNew;
		arcade.prefabSwag = StageSwag;
		arcade.prefabGym = StageGym;
		arcade.prefabStadium = StageStadium;
		// The road gets its own InputManager, separate from the backdrop's.
		arcade.input = go.AddComponent<InputManager>();
		arcade.tutorialArcadeC = go.AddComponent<TutorialArcadeController>();
		arcade.cameraArcade = Node<Camera>("ArcadeCamera", go);
		// The road camera sits 8 units above center and 12 back along z.
		arcade.cameraArcade.transform.position = arcade.center + new Vector3(0f, 8f, -12f);
		PlayerArcadeMenuController player = Node<PlayerArcadeMenuController>("PlayerArcade", go);
		player.customizer = PlayerCloset("Model", player.gameObject);
		player.trPlayerSelect = Node("PlayerSelectSpot", go).transform;
		// The player select spot is on center's line, 4 units back along z, between center and the
		// camera at 12.
		player.trPlayerSelect.position = arcade.center + new Vector3(0f, 0f, -4f);
		arcade.player = player;
		// The ball ghost is placed by localPosition, relative to Arcade3D, while the camera and
		// spot above are placed in world position.
		Node<MainMenuBallGhost>("BallGhost", go).transform.localPosition = arcade.center + new Vector3(2f, 1f, -3f);
		return arcade;
	}

	/// <summary>
	/// Player select: the player (changed with the arrows), its powers and the three boosts; the
	/// footer plays or goes back where the match came from.
	/// </summary>
	static void BuildPlayerSelect(UIPlayerSelect ui, GameObject foot, MainArcadeController arcade, TutorialFooter gates, SetAnimatorInt nav, SetAnimatorFloat tabs) {
		GameObject go = ui.gameObject;
		// Player select shows the same avatar the road uses.
		ui.arcadePlayer = arcade.player;
		ui.textName = Label("TextName", go);
		ui.textLevel = Label("TextLevel", go);
		ui.textMastery = Label("TextMastery", go);
		Btn("ButtonPrev", go, ui.OnButtonPrevPlayer);
		Btn("ButtonNext", go, ui.OnButtonNextPlayer);
		ui.powerItems = new UIPSPowerItem[3];
		// Three power items, each with the five children UIPSPowerItem reads and its own icon
		// array from PowerIcons.
		for (int i = 0; i < 3; i++) {
			UIPSPowerItem p = Node<UIPSPowerItem>("Power" + (i + 1), go);
			p.imgBlack = Node<Image>("Black", p.gameObject);
			p.imgBlue = Node<Image>("Blue", p.gameObject);
			p.imgIcon = Node<Image>("Icon", p.gameObject);
			p.textName = Label("TextName", p.gameObject);
			p.textLvl = Label("TextLevel", p.gameObject);
			p.spriteIcons = PowerIcons();
			ui.powerItems[i] = p;
		}
		// The boost names feed the node names (Boost2x, ButtonBuy2x, ButtonEquip2x), and their
		// order sets the index k: 0 for 2x, 1 for Precision, 2 for Speed.
		string[] boosts = { "2x", "Precision", "Speed" };
		ui.consumableItems = new UIPSConsumableItem[3];
		for (int i = 0; i < 3; i++) {
			// k copies i for the same closure reason as n in the missions loop; c is declared
			// inside the loop body, so each lambda already gets its own item.
			int k = i;
			UIPSConsumableItem c = Node<UIPSConsumableItem>("Boost" + boosts[i], go);
			c.textCounter = Label("TextCount", c.gameObject);
			Btn("ButtonBuy" + boosts[i], c.gameObject, () => c.OnButtonBuyClicked(k));
			Button equip = Btn("ButtonEquip" + boosts[i], c.gameObject, () => c.OnButtonEquippedClicked(k));
			// Under the equip button, Active starts hidden with an "Equipped" label, and Disabled
			// starts shown.
			c.goActive = Inactive(Node("Active", equip.gameObject));
			Label("Text", c.goActive, "Equipped");
			c.goDisabled = Node("Disabled", equip.gameObject);
			ui.consumableItems[i] = c;
		}

		// PlayerSelectOrigin runs when the button is pressed, so it reads gameType as set at that
		// moment, not at build time.
		gates.butBackSelect = Btn("ButtonBack", foot, () => nav.ChangeInt((int)PlayerSelectOrigin()));
		// Powers and items switch the Tab float to 0 and 1.
		gates.butPWSSelect = Btn("ButtonPowers", foot, () => tabs.ChangeFloat(0f));
		gates.butItemsSelect = Btn("ButtonItems", foot, () => tabs.ChangeFloat(1f));
		gates.butPlaySelect = Btn("ButtonPlay", foot, ui.OnButtonPlay);
	}

	/// <summary>
	/// The screen player select was opened from: the road for an arcade mission, else the events or
	/// multiplayer screen.
	/// </summary>
	static EHomeSrcreen PlayerSelectOrigin() {
		// Events is checked first, then Multiplayer; any other game type returns to the road.
		if (UIPlayerSelect.gameType == MatchData.EGameType.Events) {
			return EHomeSrcreen.HS_GLOBAL_EVENTS;
		}
		if (UIPlayerSelect.gameType == MatchData.EGameType.Multiplayer) {
			return EHomeSrcreen.HS_MULTIPLAYER;
		}
		return EHomeSrcreen.HS_GLORY;
	}

	/// <summary>
	/// One blank icon per EPowerType value, the index the power slots use.
	/// </summary>
	static Sprite[] PowerIcons() {
		string[] names = { "rampage", "bullettime", "free_throw", "precision", "bonus_score", "teletransport" };
		// The array size follows names, six icons; index i holds "Icons/power_" + names[i], so
		// index 0 is Icons/power_rampage. Resources.Load gives null for a path with no sprite.
		Sprite[] icons = new Sprite[names.Length];
		for (int i = 0; i < names.Length; i++) {
			icons[i] = Resources.Load<Sprite>("Icons/power_" + names[i]);
		}
		return icons;
	}

	/// <summary>
	/// A reward row of the events screen: RewardSoft and RewardHard (Icon, Text), and Tick (Text,
	/// TextRank, Icon), the paths UIEvents looks up.
	/// </summary>
	static GameObject EventReward(string name, GameObject parent) {
		GameObject row = Node(name, parent);
		// Both reward parts get the same Icon and Text children.
		foreach (string part in new string[] { "RewardSoft", "RewardHard" }) {
			GameObject r = Node(part, row);
			Node<Image>("Icon", r);
			Label("Text", r);
		}
		GameObject tick = Node("Tick", row);
		Label("Text", tick);
		Label("TextRank", tick);
		Node<Image>("Icon", tick);
		return row;
	}

	static void BuildEvents(UIEvents ui, SetAnimatorInt nav) {
		GameObject go = ui.gameObject;
		Btn("ButtonBack", go, GoTo(nav, EHomeSrcreen.HS_ARCADE));
		ui.eventActive = Node("EventActive", go);
		ui.eventTitle = Label("TextTitle", ui.eventActive);
		ui.remainingTime = Label("TextRemaining", ui.eventActive);
		// Play and ranking live under EventActive, so hiding that object hides both.
		ui.play = Btn("ButtonPlay", ui.eventActive, ui.goToMatch);
		Btn("ButtonRanking", ui.eventActive, ui.InitRankingData);

		ui.boxInfo = Node("BoxInfo", go);
		ui.eventDescription = Label("TextDescription", ui.boxInfo);
		ui.progressBar = Node("Progress", ui.boxInfo);
		// Four level labels, TextLvl1 to TextLvl4, one for each of Reward1 to Reward4 below.
		for (int i = 1; i <= 4; i++) {
			Label("TextLvl" + i, ui.progressBar);
		}
		// The cast needs the slider's transform to be a RectTransform.
		ui.sliderBar = (RectTransform)Node<Image>("Slider", ui.progressBar).transform;
		ui.reward1 = EventReward("Reward1", ui.boxInfo);
		ui.reward2 = EventReward("Reward2", ui.boxInfo);
		ui.reward3 = EventReward("Reward3", ui.boxInfo);
		ui.reward4 = EventReward("Reward4", ui.boxInfo);
		GameObject ranks = Node("Ranks", ui.boxInfo);
		// The rank row is built with the reward layout and kept hidden under Ranks.
		ui.ranksObj = Inactive(EventReward("RankRow", ranks));
		ui.rankingTitle = Label("TextRankingTitle", ui.boxInfo);
		ui.rankNumber = Label("TextRank", ui.boxInfo);
		ui.scoreTitle = Label("TextScore", ui.boxInfo);

		// The friends panel and its button start hidden.
		ui.friendsActive = Inactive(Node("FriendsActive", go));
		Btn("ButtonFacebook", ui.friendsActive, ui.OnButtonFB);
	}

	static void BuildMultiplayer(UIMultiplayer ui, SetAnimatorInt nav) {
		GameObject go = ui.gameObject;
		// The tutorial is added on the multiplayer body and handed to the screen script.
		ui.tutorial = go.AddComponent<TutorialMultiplayer>();
		Btn("ButtonBack", go, GoTo(nav, EHomeSrcreen.HS_ARCADE));
		ui.buttonFriends = Btn("ButtonFacebook", go, ui.OnButtonFB).gameObject;
		ui.buttonForGlory = Btn("ButtonForGlory", go, ui.OnButtonForGlory).gameObject;
		ui.buttonForFun = Btn("ButtonForFun", go, ui.OnButtonForFun).gameObject;
		ui.boxList = Node("List", go);
		ui.content = Node("Content", ui.boxList);
		// boxLog is a row prefab from Resources; content is the scene parent under List.
		ui.boxLog = (GameObject)Resources.Load(MultiplayerRowPath);
		GameObject popup = Inactive(Node("ResultPopup", go));
		Label("Text", popup);
		// The close lambda captures popup and only deactivates it; the popup itself starts hidden.
		Btn("ButtonClose", popup, () => popup.SetActive(false));
		ui.popup = popup;
	}

	/// <summary>
	/// The team: five slots, each a player model with its name and level, or the empty mark. A
	/// filled slot opens player edit on that player, whose closet model is dressed as it first.
	/// </summary>
	static void BuildTeam(UITeamManager ui, UIPlayerEdit edit, UIPlayerDraft draft, GameObject foot, TutorialFooter gates, SetAnimatorInt nav) {
		GameObject go = ui.gameObject;
		ui.playerEdit = edit;
		ui.textTeamCount = Label("TextTeamCount", go);
		// The models go into a local array because the screen takes them as five separate fields,
		// player1 to player5, set after the loop.
		GameObject[] models = new GameObject[5];
		ui.textNames = new Text[5];
		ui.textLevels = new Text[5];
		ui.emptySlots = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			// slot copies i so each of the five buttons keeps its own index, 0 to 4.
			int slot = i;
			GameObject s = Node("Slot" + (i + 1), go);
			models[i] = PlayerCloset("Player" + (i + 1), s).gameObject;
			Btn("ButtonPlayer" + (i + 1), s, () => {
				// The team is read at press time, so the slot uses whoever holds it then. An empty
				// slot (null) skips dressing the closet but still calls OnButtonPlayer.
				Player p = God.usuari.userTeam.players[slot];
				if (p != null) {
					edit.playerClosetCustom.Customize(p);
				}
				ui.OnButtonPlayer(slot);
			});
			ui.textNames[i] = Label("TextName", s);
			ui.textLevels[i] = Label("TextLevel", s);
			// The empty mark is created shown in each of the five slots.
			ui.emptySlots[i] = Node("Empty", s);
		}
		ui.player1 = models[0];
		ui.player2 = models[1];
		ui.player3 = models[2];
		ui.player4 = models[3];
		ui.player5 = models[4];

		// Back calls ui.OnButtonBack before returning to HS_ARCADE.
		gates.buttonBackTeam = Btn("ButtonBack", foot, () => { ui.OnButtonBack(); nav.ChangeInt((int)EHomeSrcreen.HS_ARCADE); });
		gates.buttonLegendary = Btn("ButtonLegendary", foot, GoTo(nav, EHomeSrcreen.HS_LEGENDARY_DRAFT));
		// The draft's buys are shown before the switch to HS_PLAYER_DRAFT; the draft's back button
		// hides them again.
		Btn("ButtonDraft", foot, () => { draft.showPossibleBuys(); nav.ChangeInt((int)EHomeSrcreen.HS_PLAYER_DRAFT); });
	}

	/// <summary>
	/// Player edit: name and number, level, the clothing types with the item switcher, the three
	/// power slots and their reroll popup, and the closet model. The footer buys, equips or goes
	/// back to the team, dropping what was not equipped.
	/// </summary>
	static void BuildPlayerEdit(UIPlayerEdit ui, GameObject foot, Animator cameraAnim, TutorialFooter gates, SetAnimatorInt nav, SetAnimatorFloat tabs) {
		GameObject go = ui.gameObject;
		ui.tutorial = go.AddComponent<TutorialPlayerEdit>();
		// This is the main camera's Animator from BuildMainMenu, with its team zoom states.
		ui.camera_anim = cameraAnim;

		// The end-edit callbacks drop the entered text s; the handlers take no argument.
		ui.playerName = Field("InputName", go, s => ui.playerNameChangedEnd());
		ui.editName = Btn("ButtonEditName", go, ui.editNameClick);
		ui.editNameObj = ui.editName.gameObject;
		ui.editNameLockObj = Inactive(Node<Image>("EditNameLocked", go).gameObject);
		ui.number = Field("InputNumber", go, s => ui.playerNumberChangedEnd());
		ui.editNumberObj = Btn("ButtonEditNumber", go, ui.editNumberClick).gameObject;
		ui.editNumberLockObj = Inactive(Node<Image>("EditNumberLocked", go).gameObject);
		// Btn with a null action still returns the Button; Inactive hands back its GameObject, so
		// GetComponent<Button> recovers it. The footer's buy, equip and unlock buttons repeat this
		// pattern.
		ui.levelUp = Inactive(Btn("ButtonLevelUp", go, null).gameObject).GetComponent<Button>();

		UIXP xp = Node<UIXP>("XP", go);
		// Four rank sprites in the order bronze, silver, gold, legend.
		xp.rankSprites = new Sprite[] { Resources.Load<Sprite>("UI/Icons/rank_bronze"), Resources.Load<Sprite>("UI/Icons/rank_silver"),
			Resources.Load<Sprite>("UI/Icons/rank_gold"), Resources.Load<Sprite>("UI/Icons/rank_legend") };
		xp.imageRank = Node<Image>("Rank", xp.gameObject);
		xp.imageBar = Node<Image>("Bar", xp.gameObject);
		xp.textLevel = Label("TextLevel", xp.gameObject);
		xp.textNextLevel = Label("TextNextLevel", xp.gameObject);
		xp.textXP = Label("TextXP", xp.gameObject);
		ui.uixp = xp;

		// Clothing types; a legend keeps only the ball, the others show locked.
		GameObject items = Node("Items", go);
		ui.hairButton = Btn("ButtonHair", items, ui.SelectHair).image;
		ui.eyesButton = Btn("ButtonEyes", items, ui.SelectEyes).image;
		ui.shirtButton = Btn("ButtonShirt", items, ui.SelectShirt).image;
		ui.mouthButton = Btn("ButtonMouth", items, ui.SelectMouth).image;
		ui.headBandButton = Btn("ButtonHeadBand", items, ui.SelectHeadBand).image;
		ui.armButton = Btn("ButtonArm", items, ui.SelectArm).image;
		ui.shoesButton = Btn("ButtonShoes", items, ui.SelectShoes).image;
		ui.ballButton = Btn("ButtonBall", items, ui.SelectBall).image;
		// The ball is left out: only these seven get a locked twin, indexed as in objectButtons.
		Image[] buttons = { ui.hairButton, ui.eyesButton, ui.shirtButton, ui.mouthButton, ui.headBandButton, ui.armButton, ui.shoesButton };
		ui.objectButtons = new Button[buttons.Length];
		ui.lockedObjectButtons = new Button[buttons.Length];
		for (int i = 0; i < buttons.Length; i++) {
			ui.objectButtons[i] = buttons[i].GetComponent<Button>();
			// The twin's name swaps Button for Locked, so ButtonHair becomes LockedHair; it is
			// made non-interactable and starts hidden.
			ui.lockedObjectButtons[i] = Btn(buttons[i].name.Replace("Button", "Locked"), items, null);
			ui.lockedObjectButtons[i].interactable = false;
			Inactive(ui.lockedObjectButtons[i].gameObject);
		}

		ui.itemSwitcherPanel = Inactive(Node("ItemSwitcher", go));
		ui.skillName = Label("TextSkill", ui.itemSwitcherPanel);
		ui.skillIncrement = Label("TextBenefit", ui.itemSwitcherPanel);
		Btn("ButtonLeft", ui.itemSwitcherPanel, ui.MoveLeft);
		Btn("ButtonRight", ui.itemSwitcherPanel, ui.MoveRight);
		ui.lockedIcon = Node<Image>("LockedIcon", ui.itemSwitcherPanel);

		// Power slots, and the reroll popup their buttons open.
		GameObject powers = Node("Powers", go);
		// One controller object is shared by the three slot Animators: idle, a 2.7 change and a
		// 0.5 change start.
		RuntimeAnimatorController powerAnim = new RuntimeAnimatorController("PowerSlot")
			.State("PowerupIdle").State("PowerupChange", 2.7f).State("PowerupChangeStart", 0.5f);
		ui.powerupBackgrounds = new Image[3];
		ui.powerupImages = new Image[3];
		ui.powerupImagesBackup = new Image[3];
		ui.powerupImagesAnim = new Animator[3];
		ui.powerupLabels = new Text[3];
		ui.powerupLevels = new Text[3];
		ui.powerupButtons = new Button[3];
		ui.advertencia_icons = new GameObject[3];
		// Method groups in slot order, so slot i gets changePowerup(i + 1).
		UnityAction[] change = { ui.changePowerup1, ui.changePowerup2, ui.changePowerup3 };
		for (int i = 0; i < 3; i++) {
			GameObject slot = Node("Power" + (i + 1), powers);
			ui.powerupBackgrounds[i] = Node<Image>("Background", slot);
			ui.powerupImages[i] = Node<Image>("Icon", slot);
			ui.powerupImagesAnim[i] = Anim(ui.powerupImages[i].gameObject, powerAnim);
			ui.powerupImagesBackup[i] = Node<Image>("IconBackup", slot);
			ui.powerupLabels[i] = Label("TextName", slot);
			ui.powerupLevels[i] = Label("TextLevel", slot);
			ui.powerupButtons[i] = Btn("ButtonPower" + (i + 1), slot, change[i]);
			ui.advertencia_icons[i] = Node<Image>("Warning", slot).gameObject;
		}
		// The same six icons as player select, in the same index order.
		ui.powerupIcons = PowerIcons();
		// Index 0 is soft currency and 1 is hard.
		ui.currencyIcons = new Sprite[] { Resources.Load<Sprite>("Icons/softCur"), Resources.Load<Sprite>("Icons/hardCur") };
		// The items and powers panels are the two listed in panel_disables.
		ui.panel_disables = new GameObject[] { items, powers };

		GameObject popup = Node("PowerPopup", go);
		ui.popup_anim = Anim(popup, new RuntimeAnimatorController("PowerPopup")
			.State("PopupHidden").Active("PopupHidden", "Box", false)
			.State("PopupShow", 0.3f).Active("PopupShow", "Box", true)
			.State("PopupHide", 0.3f, false, null, "PopupHidden").Active("PopupHide", "Box", false));
		// Box starts inactive, matching PopupHidden, the controller's first state.
		GameObject box = Inactive(Node("Box", popup));
		ui.popupPowerupSlots = new Image[3];
		ui.popupPowerupIcons = new Image[3];
		ui.popupPowerupNames = new Text[3];
		for (int i = 0; i < 3; i++) {
			ui.popupPowerupSlots[i] = Node<Image>("Slot" + (i + 1), box);
			ui.popupPowerupIcons[i] = Node<Image>("Icon", ui.popupPowerupSlots[i].gameObject);
			ui.popupPowerupNames[i] = Label("TextName", ui.popupPowerupSlots[i].gameObject);
		}
		ui.popupPowerupCoins = Label("TextPrice", box);
		Btn("ButtonReroll", box, ui.popupPurchase);
		// Close plays PopupHide instead of deactivating Box, so Box is turned off by the hide
		// state.
		Btn("ButtonClose", box, () => ui.popup_anim.Play("PopupHide"));

		ui.playerClosetCustom = PlayerCloset("Closet", go);
		// The aura object starts hidden under the closet model, and the particle script is added
		// to it.
		ui.auraParticles = Inactive(Node("Aura", ui.playerClosetCustom.gameObject)).AddComponent<FXTeamAuraParticles>();

		// cancelEdit runs before the return to the team.
		gates.buttonBackEdit = Btn("ButtonBack", foot, () => { ui.cancelEdit(); nav.ChangeInt((int)EHomeSrcreen.HS_TEAM_MANAGER); });
		gates.buttonPWSEdit = Btn("ButtonPowers", foot, () => tabs.ChangeFloat(0f));
		gates.buttonObjsEdit = Btn("ButtonObjects", foot, () => tabs.ChangeFloat(1f));
		gates.buttonBuyEdit = Inactive(Btn("ButtonBuyItem", foot, ui.purchaseCustomization).gameObject).GetComponent<Button>();
		// The buy, equip and unlock buttons are shared between gates and the screen script, and
		// each starts hidden.
		ui.purchaseButton = gates.buttonBuyEdit;
		ui.purchaseButtonText = Label("Text", ui.purchaseButton.gameObject);
		ui.purchaseCurrencyIcon = Node<Image>("Icon", ui.purchaseButton.gameObject);
		gates.buttonEquipEdit = Inactive(Btn("ButtonEquipItem", foot, ui.equipButtonClicked).gameObject).GetComponent<Button>();
		ui.equipButton = gates.buttonEquipEdit;
		ui.equipButtonText = Label("Text", ui.equipButton.gameObject);
		gates.buttonUnlockEdit = Inactive(Btn("ButtonUnlockItem", foot, ui.unlockButtonClicked).gameObject).GetComponent<Button>();
		ui.unlockButton = gates.buttonUnlockEdit;
	}

	/// <summary>
	/// The draft: three new players (bronze, silver, gold) to buy into the team; back hides them.
	/// </summary>
	static void BuildDraft(UIPlayerDraft ui, UITeamManager team, GameObject foot, TutorialFooter gates, SetAnimatorInt nav) {
		GameObject go = ui.gameObject;
		// Both fields point at the team screen's object.
		ui.teamManager = team.gameObject;
		ui.myTeam = team.gameObject;
		ui.possibleBuys = Inactive(Node("PossibleBuys", go));
		// Three closet models, Player1 to Player3, go under the hidden PossibleBuys; none is kept
		// in a field.
		for (int i = 1; i <= 3; i++) {
			PlayerCloset("Player" + i, ui.possibleBuys);
		}
		TutorialDraft tutorial = go.AddComponent<TutorialDraft>();
		ui.tutorial = tutorial;
		// Bronze, silver and gold rows repeat one layout; the level goes in a label named
		// TextName.
		GameObject g = Node("Bronze", ui.possibleBuys);
		ui.costBronzePlayer = Label("TextCost", g);
		ui.bronzeMastery = Label("TextMastery", g);
		ui.bronzeLevel = Label("TextName", g);
		tutorial.buttonBuy1 = Btn("ButtonBronze", g, ui.buyBronzePlayer);
		g = Node("Silver", ui.possibleBuys);
		ui.costSilverPlayer = Label("TextCost", g);
		ui.silverMastery = Label("TextMastery", g);
		ui.silverLevel = Label("TextName", g);
		tutorial.buttonBuy2 = Btn("ButtonSilver", g, ui.buySilverPlayer);
		g = Node("Gold", ui.possibleBuys);
		ui.costGoldPlayer = Label("TextCost", g);
		ui.goldMastery = Label("TextMastery", g);
		ui.goldLevel = Label("TextName", g);
		tutorial.buttonBuy3 = Btn("ButtonGold", g, ui.buyGoldPlayer);

		// hidePossibleBuys runs before the return to the team.
		gates.buttonBackDraft = Btn("ButtonBack", foot, () => { ui.hidePossibleBuys(); nav.ChangeInt((int)EHomeSrcreen.HS_TEAM_MANAGER); });
		// The tutorial aims at the back button's rect; the cast needs a RectTransform.
		tutorial.rectBack = (RectTransform)gates.buttonBackDraft.transform;
		tutorial.prefabMano = (GameObject)Resources.Load(ManoPath);
	}

	static void BuildLegendary(UILegendaryDraft ui, SetAnimatorInt nav) {
		GameObject go = ui.gameObject;
		Btn("ButtonBack", go, () => { ui.hidePossibleBuys(); nav.ChangeInt((int)EHomeSrcreen.HS_TEAM_MANAGER); });
		// Everything to buy sits under PossibleBuys, which starts hidden.
		ui.possibleBuys = Inactive(Node("PossibleBuys", go));
		ui.playerModel = PlayerCloset("Model", ui.possibleBuys);
		ui.textName = Label("TextName", ui.possibleBuys);
		ui.textNumber = Label("TextNumber", ui.possibleBuys);
		ui.textMastery = Label("TextMastery", ui.possibleBuys);
		ui.textPrice = Label("TextPrice", ui.possibleBuys);
		Btn("ButtonPrev", ui.possibleBuys, ui.OnButtonPrev);
		Btn("ButtonNext", ui.possibleBuys, ui.OnButtonNext);
		Btn("ButtonBuyLegendary", ui.possibleBuys, ui.OnButtonBuy);
	}

	/// <summary>
	/// Options: Facebook and game services, sound, quality and hand (each of the last two a pair of
	/// toggles of one name, the one for the current setting shown), promo code, credits and support.
	/// </summary>
	static void BuildOptions(UIOptions ui, SetAnimatorInt nav) {
		GameObject go = ui.gameObject;
		Btn("ButtonBack", go, GoTo(nav, EHomeSrcreen.HS_ARCADE));
		ui.fb_button = Btn("ButtonFacebook", go, ui.fbButtonClick);
		ui.fb_button_text = Label("Text", ui.fb_button.gameObject);
		ui.gplus_button = Btn("ButtonGoogle", go, ui.gplusButtonClick).gameObject;
		ui.gplus_button_text = Label("Text", ui.gplus_button);
		ui.sound_toggle = Check("ToggleSound", go, ui.toggleSoundChange);
		ui.sound_checkmark = Node<Image>("Checkmark", ui.sound_toggle.gameObject);
		// Two toggles share the name ToggleQuality, one built on and one off, both calling the
		// same handler.
		ui.graphics_toggle = QualityToggle(go, true, ui.toggleQualityChange);
		ui.graphics_toggleOff = QualityToggle(go, false, ui.toggleQualityChange);
		ui.textQuality = Label("TextQuality", go);
		ui.goToggleHandOn = HandToggle(go, true, ui.ToggleHandChange);
		ui.gotoggleHandOff = HandToggle(go, false, ui.ToggleHandChange);
		ui.textHand = Label("TextHand", go);
		ui.promo_code = Field("InputPromoCode", go, null);
		Btn("ButtonPromoCode", go, ui.promoCodeButtonClick);
		Btn("ButtonCredits", go, () => { ui.creditsButtonClick(); God.web.loadCreditos(); });
		Btn("ButtonSupport", go, () => God.web.loadSupport());
		// The restore button starts hidden.
		ui.buttonRestore_iOS = Inactive(Btn("ButtonRestore", go, ui.OnRestore_iOS).gameObject);
	}

	/// <summary>
	/// A toggle that starts in the given state, so setting it up fires nothing.
	/// </summary>
	static Toggle QualityToggle(GameObject parent, bool on, UnityAction<bool> onChange) {
		Toggle t = Check("ToggleQuality", parent, null);
		t.isOn = on;
		t.onValueChanged.AddListener(onChange);
		return t;
	}

	/// <summary>
	/// Same order as QualityToggle: state first, listener after, so ToggleHandChange is not called
	/// while building. It returns the GameObject because UIOptions stores the hand toggles as
	/// GameObjects.
	/// </summary>
	static GameObject HandToggle(GameObject parent, bool on, UnityAction<bool> onChange) {
		Toggle t = Check("ToggleHand", parent, null);
		t.isOn = on;
		t.onValueChanged.AddListener(onChange);
		return t.gameObject;
	}
}
