/*
 * Builds three scenes. BuildIntro makes the launch gate and the objects meant to live for the
 * whole run. God carries its creators, connection, social, web and avatar-renderer children, and
 * the popup root holds every shared dialog, the shop, the friend picker, the coach, alerts and the
 * menu audio. BuildLoadingScreen gives LoadingController one label. BuildCreateCharScene wires the
 * form's buttons and fields to UICreateCharacter. Everything is made with the Node, Label, Btn and
 * Anim helpers, and each animator's Active entries switch the named child on or off in that state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The first scene, the loading screen and the character creation scene.
/// </summary>
public static partial class Scenes {

	/// <summary>
	/// The first scene: the launch gate, and everything that lives for the whole run (game
	/// services, God with its connection, Facebook, web pages and avatar renderer, the popups, ads
	/// and in-app purchases). Created in the order their Awake needs.
	/// </summary>
	static void BuildIntro() {
		// The game services start before the gate, which signs in on the first launch.
		Node<GameServicesSwipe2>("GameServices");

		// The gate's log is its own child Text "Message". nextScene must match the name registered
		// for BuildLoadingScreen in Register exactly.
		GPlayDownloader gate = Node<GPlayDownloader>("Intro");
		gate.messageLog = Label("Message", gate.gameObject);
		gate.nextScene = "LoadingScreen";

		// God's root is kept by God.Awake, so its children last too.
		GameObject godGo = Node("God");
		// The two creators are added to God's own GameObject and handed to God by reference.
		// iaValues gets a new BaseIaValues, and both flags are set false here.
		God god = godGo.AddComponent<God>();
		god.campaignCreator = godGo.AddComponent<CampaignCreator>();
		god.eventsCreator = godGo.AddComponent<EventsCreator>();
		god.iaValues = new BaseIaValues();
		god.testMode = false;
		god.skipTutorial = false;
		// Connection and FacebookSwipe are children of God's root, so they share its lifetime.
		Node<Connection>("connection", godGo);
		Node<FacebookSwipe>("Social", godGo);
		// WebController adds its UniWebView itself on the first page, with its handlers.
		Node<WebController>("WebController", godGo);
		// The avatar renderer also hangs under God's root.
		AvatarRenderer(godGo);

		// The popup tree is built at the scene root, not under God.
		BuildPopup();

		// The ad and in-app managers are plain root objects, created after the popup.
		Node<InterstialManager>("InterstialManager");
		Node<InAppsSwipe>("InApps");
	}

	/// <summary>
	/// AvatarEditController: the cubes that carry each clothing texture, the shirt's name and
	/// numbers, and the cameras that render the skin and the shirt into the shared textures.
	/// </summary>
	static void AvatarRenderer(GameObject parent) {
		// God's root stays at the origin, so this local offset puts the renderer and its cubes at
		// world y = -100.
		AvatarEditController a = Node<AvatarEditController>("AvatarEditController", parent);
		GameObject go = a.gameObject;
		go.transform.localPosition = new Vector3(0f, -100f, 0f);
		// There is one MeshRenderer cube per clothing part. The controller keeps only the
		// GameObjects and reaches the renderer through them.
		a.skinCube = Node<MeshRenderer>("SkinCube", go).gameObject;
		a.hairCube = Node<MeshRenderer>("HairCube", go).gameObject;
		a.shoesCube = Node<MeshRenderer>("ShoesCube", go).gameObject;
		a.shirtCube = Node<MeshRenderer>("ShirtCube", go).gameObject;
		a.bandCube = Node<MeshRenderer>("BandCube", go).gameObject;
		a.armCube = Node<MeshRenderer>("ArmCube", go).gameObject;
		a.eyesCube = Node<MeshRenderer>("EyesCube", go).gameObject;
		a.mouthCube = Node<MeshRenderer>("MouthCube", go).gameObject;
		a.shirtName = Node<TextMesh>("ShirtName", go).gameObject;
		a.shirtNumberFront = Node<TextMesh>("ShirtNumberFront", go).gameObject;
		a.shirtNumberBack = Node<TextMesh>("ShirtNumberBack", go).gameObject;
		// The preview camera renders into a new 256x256 RenderTexture with a 24-bit depth buffer.
		// The skin and shirt cameras render into the shared SkinTexture and ShirtTexture.
		Camera c = Node<Camera>("Camera", go);
		c.targetTexture = new RenderTexture(256, 256, 24) { name = "PreviewTexture" };
		a.camera = c.gameObject;
		c = Node<Camera>("CameraSkin", go);
		c.targetTexture = SkinTexture;
		a.cameraSkin = c.gameObject;
		c = Node<Camera>("CameraShirt", go);
		c.targetTexture = ShirtTexture;
		a.cameraShirt = c.gameObject;
	}

	/// <summary>
	/// UIGenericPopup with its boxes. Its animator shows and hides "Panel" (the title and the
	/// boxes), which popupList reports; the shop, the coach and the item popup are beside it.
	/// </summary>
	static void BuildPopup() {
		// The EventSystem is a child of the popup root, so UI input is available from the first
		// scene on.
		UIGenericPopup p = Node<UIGenericPopup>("Popup");
		GameObject root = p.gameObject;
		Node<EventSystem>("EventSystem", root);
		// PopupHidden turns Panel off and PopupShow turns it on. PopupHide lasts 0.3 s, sends
		// OnHid at its end and then falls back to PopupHidden.
		p.animator = Anim(root, new RuntimeAnimatorController("Popup")
			.State("PopupHidden").Active("PopupHidden", "Panel", false)
			.State("PopupShow", 0.3f).Active("PopupShow", "Panel", true)
			.State("PopupHide", 0.3f, false, null, "PopupHidden").Event("PopupHide", 0.3f, "OnHid"));

		// Panel starts inactive, matching PopupHidden, so nothing shows before the animator first
		// runs.
		GameObject panel = Inactive(Node("Panel", root));
		p.textTtitle = Label("Title", panel);

		// Box makes every box an inactive child of Panel. Each box's buttons call that box's own
		// handlers.
		GameObject box = Box("BoxGeneric", panel);
		UIGenericPopupBox generic = box.AddComponent<UIGenericPopupBox>();
		generic.textDescription = Label("Description", box);
		Btn("ButtonOk", box, generic.OnOk, "OK");
		// The generic box stores only its Cancel button's GameObject. OK is reached only through
		// its listener.
		generic.goCancel = Btn("ButtonCancel", box, generic.OnCancel, "Cancel").gameObject;
		p.boxGeneric = generic;

		box = Box("BoxPurchase", panel);
		UIGenericPurchasePopupBox purchase = box.AddComponent<UIGenericPurchasePopupBox>();
		purchase.textDescription = Label("Description", box);
		purchase.imgIcon = Node<Image>("CostIcon", box);
		purchase.textCost = Label("Cost", box);
		purchase.available_coins_icon = Node<Image>("BalanceIcon", box);
		purchase.available_coins = Label("Balance", box);
		Btn("ButtonOk", box, purchase.OnOk, "Buy");
		Btn("ButtonCancel", box, purchase.OnCancel, "Cancel");
		p.boxPurchase = purchase;

		box = Box("BoxConversion", panel);
		UIGenericConversionPopupBox conversion = box.AddComponent<UIGenericConversionPopupBox>();
		conversion.textDescription = Label("Description", box);
		conversion.textCostSoft = Label("CostSoft", box);
		conversion.textCostHard = Label("CostHard", box);
		conversion.available_coins = Label("Balance", box);
		Btn("ButtonOk", box, conversion.OnOk, "Buy");
		Btn("ButtonCancel", box, conversion.OnCancel, "Cancel");
		p.boxPurchaseConversion = conversion;

		box = Box("BoxRankUp", panel);
		UIGenericPopupRankupBox rank = box.AddComponent<UIGenericPopupRankupBox>();
		rank.textDesc = Label("Description", box);
		rank.imgFromRank = Node<Image>("FromRank", box);
		rank.imgToRank = Node<Image>("ToRank", box);
		rank.imgIconPurchase = Node<Image>("CostIcon", box);
		rank.textPrice = Label("Cost", box);
		Btn("ButtonOk", box, rank.OnOk, "Rank up");
		Btn("ButtonCancel", box, rank.OnCancel, "Cancel");
		p.rankUp = rank;

		box = Box("BoxDeletePlayer", panel);
		UIGenericPopupDeletePlayerBox delete = box.AddComponent<UIGenericPopupDeletePlayerBox>();
		delete.textTitle = Label("Name", box);
		delete.textDesc = Label("Description", box);
		Btn("ButtonOk", box, delete.OnOk, "Delete");
		Btn("ButtonCancel", box, delete.OnCancel, "Cancel");
		p.boxDeletePlayer = delete;

		box = Box("BoxRate", panel);
		UIGenericPopupRate rate = box.AddComponent<UIGenericPopupRate>();
		rate.textTitle = Label("Question", box);
		// Good passes 1 and Bad passes 0 to their handlers. Later calls OnNone with no argument.
		Btn("ButtonGood", box, () => rate.OnGood(1), "Yes!");
		Btn("ButtonBad", box, () => rate.OnBad(0), "Not really");
		Btn("ButtonLater", box, rate.OnNone, "Later");
		p.boxRateApp = rate;

		box = Box("BoxLifes", panel);
		UIGenericPopupLifes lifes = box.AddComponent<UIGenericPopupLifes>();
		lifes.textTitle = Label("Heading", box);
		lifes.textDesc = Label("Description", box);
		lifes.textPrice = Label("Cost", box);
		// Only the Buy and Video buttons are stored. Facebook and Cancel exist only through their
		// listeners.
		lifes.buttonBuy = Btn("ButtonBuy", box, lifes.OnBuy, "Refill").gameObject;
		lifes.buttonVideo = Btn("ButtonVideo", box, lifes.OnViewVideo, "Watch a video").gameObject;
		Btn("ButtonFacebook", box, lifes.OnFacebook, "Ask friends");
		Btn("ButtonCancel", box, lifes.OnCancel, "Cancel");
		p.boxLifes = lifes;

		box = Box("BoxStoreLoading", panel);
		UIGenericPopupInAppLoad inappLoading = box.AddComponent<UIGenericPopupInAppLoad>();
		inappLoading.label = Label("Text", box);
		p.boxInappLoading = inappLoading;

		box = Box("BoxCrossPromo", panel);
		UICrossPromoPopup promo = box.AddComponent<UICrossPromoPopup>();
		promo.textTitle = Label("Heading", box);
		promo.textDescription = Label("Description", box);
		promo.banner = Node<Image>("Banner", box);
		Btn("ButtonOk", box, promo.OnOk, "OK");
		Btn("ButtonCancel", box, promo.OnCancell, "Cancel");
		p.boxCrossPromo = promo;

		// The shop, friend picker and coach are siblings of Panel under the root, not inside it.
		// Coach also returns its Shade through the out parameter.
		p.shop = Shop(root);
		p.boxFriends = FriendsPopup(root);
		GameObject coachShade;
		p.boss = Coach(root, out coachShade);

		GameObject alertGo = Inactive(Node("AchievementAlert", root));
		UIAlertAchievement alert = alertGo.AddComponent<UIAlertAchievement>();
		alert.textTitle = Label("Heading", alertGo);
		alert.textDescription = Label("Description", alertGo);
		p.boxAlertAchievement = alert;

		// NewItem starts inactive. Its animator has two 1-second states.
		GameObject item = Inactive(Node("NewItem", root));
		p.newItemRewarded = Anim(item, new RuntimeAnimatorController("NewItem")
			.State("ItemUnlocked", 1f)
			.State("ItemUnlockedBye", 1f));
		p.newItemRewarded_title = Label("Heading", item);
		p.newItemRewarded_desc = Label("Description", item);
		// Icons by item type, in the order showItemRewarded uses.
		string[] icons = { "IconShirt", "IconShirtBack", "IconArms", "IconBall", "IconBand", "IconShoes", "IconEyes", "IconMouth", "IconHair" };
		p.newItemRewarded_items = new GameObject[icons.Length];
		for (int i = 0; i < icons.Length; i++) {
			// Every icon starts as an inactive Image GameObject, so none shows until one is
			// switched on.
			p.newItemRewarded_items[i] = Inactive(Node<Image>(icons[i], item).gameObject);
		}
		// The equip button is kept as a Button, and the continue button only as its RectTransform.
		p.boxItemButtonEquip = Btn("ButtonEquip", item, p.equipItemRewarded, "Equip");
		p.boxItemButtonContinue = (RectTransform)Btn("ButtonItemClose", item, p.closeItemRewarded, "Continue").transform;

		p.goLoading = Inactive(Node("Loading", root));
		Label("Text", p.goLoading, "Loading...");

		p.popupTorneo = Node("Tournament", root);
		p.popupTorneoLabel = Label("Text", p.popupTorneo);

		// The currency icons are soft at index 0 and hard at 1. The rank icons run bronze, silver,
		// gold, legend at 0..3. If a path is missing, Resources.Load leaves null in that slot.
		p.currecy_icons = new Sprite[] { Resources.Load<Sprite>("UI/Icons/coin_soft"), Resources.Load<Sprite>("UI/Icons/coin_hard") };
		p.rank_icons = new Sprite[] { Resources.Load<Sprite>("UI/Icons/rank_bronze"), Resources.Load<Sprite>("UI/Icons/rank_silver"),
			Resources.Load<Sprite>("UI/Icons/rank_gold"), Resources.Load<Sprite>("UI/Icons/rank_legend") };

		// popupList has four entries: Panel, the shop, the coach's Shade and NewItem. The friend
		// picker and the achievement alert are not among them.
		p.popupList = new GameObject[] { panel, p.shop.gameObject, coachShade, item };

		p.menu_soundtrack = Node<AudioSource>("MenuSoundtrack", root);
		// The menu soundtrack is set to loop.
		p.menu_soundtrack.loop = true;
		// One ambient per court, by LocationLoader.SCENE value (Game.getPlaygroundType - 1).
		string[] ambients = { "AmbientSwag", "AmbientGrafitti", "AmbientPark", "AmbientGym", "AmbientStadium" };
		p.game_ambients = new AudioSource[ambients.Length];
		for (int i = 0; i < ambients.Length; i++) {
			// Each court ambient is its own looping AudioSource child of the popup root.
			p.game_ambients[i] = Node<AudioSource>(ambients[i], root);
			p.game_ambients[i].loop = true;
		}
	}

	/// <summary>
	/// Box is shared by all popup boxes: a named child of panel, returned inactive.
	/// </summary>
	static GameObject Box(string name, GameObject panel) {
		return Inactive(Node(name, panel));
	}

	/// <summary>
	/// The gem shop: six packs (OnStoreClicked with tiers 1..6) and a close button. Its hide clip
	/// sends OnHid as the popup's does; PopUpAnimEvents receives it.
	/// </summary>
	static UICurrencyShop Shop(GameObject parent) {
		// Unlike the friend picker and the coach, the shop GameObject is created active.
		GameObject go = Node("Shop", parent);
		UICurrencyShop shop = go.AddComponent<UICurrencyShop>();
		shop.animator = Anim(go, new RuntimeAnimatorController("Shop")
			.State("PopupHidden").Active("PopupHidden", "", false)
			.State("PopupShow", 0.3f)
			.State("PopupHide", 0.3f, false, null, "PopupHidden").Event("PopupHide", 0.3f, "OnHid"));
		go.AddComponent<PopUpAnimEvents>();
		// The labels show the packs until the store's prices arrive (UICurrencyShopItem.Fill).
		int[] gems = { InAppsSwipe.n_tier_1_coins, InAppsSwipe.n_tier_2_coins, InAppsSwipe.n_tier_3_coins,
			InAppsSwipe.n_tier_4_coins, InAppsSwipe.n_tier_5_coins, InAppsSwipe.n_tier_6_coins };
		shop.items = new UICurrencyShopItem[gems.Length];
		for (int i = 0; i < shop.items.Length; i++) {
			// tier is copied inside the loop so each lambda captures its own value. Capturing i
			// would give every pack the value 6 left at the end of the loop, so ButtonPack1 would
			// send tier 6 instead of 1.
			int tier = i + 1;
			Button b = Btn("ButtonPack" + tier, go, () => shop.OnStoreClicked(tier));
			UICurrencyShopItem item = b.gameObject.AddComponent<UICurrencyShopItem>();
			// The gem count comes from the matching InAppsSwipe tier constant, formatted by
			// LocaleManager. The price shows "..." until Fill replaces it.
			item.textNumCoins = Label("Gems", b.gameObject, LocaleManager.formatNumber(gems[i]));
			item.textPrice = Label("Price", b.gameObject, "...");
			shop.items[i] = item;
		}
		// Close goes through UIGenericPopup.Instance, not a reference held here.
		Btn("ButtonClose", go, () => UIGenericPopup.Instance.HideShop(), "Close");
		return shop;
	}

	/// <summary>
	/// The friend picker. Its rows are copies of the template "Entry", kept in an inactive holder.
	/// </summary>
	static UIFriendsPopup FriendsPopup(GameObject parent) {
		// The friend picker starts inactive.
		GameObject go = Inactive(Node("Friends", parent));
		UIFriendsPopup friends = go.AddComponent<UIFriendsPopup>();
		friends.animator = Anim(go, new RuntimeAnimatorController("Friends")
			.State("PopupFriendListeHidden").Active("PopupFriendListeHidden", "", false)
			.State("PopupFriendListeShow", 0.3f)
			.State("PopupFriendListeHide", 0.3f, false, null, "PopupFriendListeHidden"));
		friends.content = Node("Content", go);
		// The Templates holder is inactive, so the Entry template never shows; only its copies
		// placed under Content can appear. The template's toggle has no listener.
		GameObject entry = Node("Entry", Inactive(Node("Templates", go)));
		UIMCFriendsPopupEntry e = entry.AddComponent<UIMCFriendsPopupEntry>();
		e.textName = Label("Name", entry);
		e.imageAvatar = Node<Image>("Avatar", entry);
		e.toggle = Check("ToggleSelect", entry, null);
		// boxLog holds the row template, not a log.
		friends.boxLog = entry;
		friends.buttonOK = Btn("ButtonOk", go, friends.OnButtonOk, "OK").gameObject;
		friends.buttonClose = Btn("ButtonClose", go, friends.Hide, "Close").gameObject;
		return friends;
	}

	/// <summary>
	/// The coach (UIBoss): the background, whose animation events bring the coach in and out
	/// (BossBGAnimEvents) and whose states show its "Shade" (what popupList reports, with the
	/// continue button), the coach, the speech bubble and skip.
	/// </summary>
	static UIBoss Coach(GameObject parent, out GameObject shade) {
		// The coach root starts inactive.
		GameObject go = Inactive(Node("Coach", parent));
		UIBoss boss = go.AddComponent<UIBoss>();

		GameObject bg = Node("Background", go);
		// Both entrance states send BeginEntrancePlayer at 0.25 s. Both exit states send
		// HidePlayer at 0 s and OnBGHid at 0.4 s. BossBGAnimEvents on the same object is given the
		// boss so it can pass these on.
		boss.animBG = Anim(bg, new RuntimeAnimatorController("CoachBackground")
			.State("BossBGDisabled").Active("BossBGDisabled", "Shade", false)
			.State("BossBGIN", 0.5f).Active("BossBGIN", "Shade", true).Event("BossBGIN", 0.25f, "BeginEntrancePlayer")
			.State("BossBGINSmall", 0.5f).Active("BossBGINSmall", "Shade", true).Event("BossBGINSmall", 0.25f, "BeginEntrancePlayer")
			.State("BossBGOut", 0.4f).Active("BossBGOut", "Shade", false).Event("BossBGOut", 0f, "HidePlayer").Event("BossBGOut", 0.4f, "OnBGHid")
			.State("BossBGOUT_Small", 0.4f).Active("BossBGOUT_Small", "Shade", false).Event("BossBGOUT_Small", 0f, "HidePlayer").Event("BossBGOUT_Small", 0.4f, "OnBGHid"));
		bg.AddComponent<BossBGAnimEvents>().boss = boss;
		// Shade starts inactive, matching BossBGDisabled, and is returned to BuildPopup for
		// popupList.
		shade = Inactive(Node("Shade", bg));
		Btn("ButtonCoachOk", shade, boss.OnButtonContinue, "Continue");

		// Figure starts inactive. Its animator has the 0.3 s states BossOut and BossIn.
		boss.g = Inactive(Node("Figure", go));
		Anim(boss.g, new RuntimeAnimatorController("Coach").State("BossOut", 0.3f).State("BossIn", 0.3f));
		boss.imageSubject = Node<Image>("Portrait", boss.g);

		GameObject bubble = Node("Bubble", go);
		// The bubble's states switch its child "Text" on and off. BocadilloOut returns to
		// BocadilloDisabled after 0.3 s.
		boss.animator_text = Anim(bubble, new RuntimeAnimatorController("Bubble")
			.State("BocadilloDisabled").Active("BocadilloDisabled", "Text", false)
			.State("BocadilloIn", 0.3f).Active("BocadilloIn", "Text", true)
			.State("BocadilloOut", 0.3f, false, null, "BocadilloDisabled"));
		boss.bocadillo_text = Label("Text", bubble);
		// The bubble text starts inactive, matching BocadilloDisabled.
		Inactive(boss.bocadillo_text.gameObject);

		boss.skipButton = Btn("ButtonSkip", go, boss.OnButtonSkip, "Skip tutorial");
		// The skip button starts hidden.
		Inactive(boss.skipButton.gameObject);
		return boss;
	}

	/// <summary>
	/// The loading screen: LoadingController moves on to LoadingController.sceneToLoad.
	/// </summary>
	static void BuildLoadingScreen() {
		// The loading screen is just the controller and a fixed label.
		GameObject go = Node("LoadingScreen");
		go.AddComponent<LoadingController>();
		Label("LoadingText", go, "Loading...");
	}

	/// <summary>
	/// The creation of the first player: the court backdrop, the player model and the form.
	/// </summary>
	static void BuildCreateCharScene() {
		// The court backdrop and the player model are built at the scene root, and the model is
		// handed to the form.
		Locations("Location");
		CustomizePlayer closet = PlayerCloset("Player");

		GameObject go = Node("CreateCharacter");
		UICreateCharacter ui = go.AddComponent<UICreateCharacter>();
		ui.playerClosetCustom = closet;
		// Selected buttons are tinted orange (1, 0.55, 0) and unselected ones grey (0.5).
		ui.selectedColor = new Color(1f, 0.55f, 0f, 1f);
		ui.unselectedColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		// The sex buttons are stored as their Image and the skin buttons as the Button itself.
		// Each lambda passes true for the first choice and false for the second.
		ui.buttonMale = Btn("ButtonMale", go, () => ui.changeSex(true), "Male").image;
		ui.buttonFemale = Btn("ButtonFemale", go, () => ui.changeSex(false), "Female").image;
		ui.buttonWhite = Btn("ButtonWhite", go, () => ui.changeSkin(true), "Light skin");
		ui.buttonBlack = Btn("ButtonBlack", go, () => ui.changeSkin(false), "Dark skin");
		// Both input fields drop the string argument; their end-edit and value-changed handlers
		// take none.
		ui.playerName = Field("InputName", go, s => ui.nameEndEdit());
		ui.playerName.onValueChanged.AddListener(s => ui.nameChange());
		Btn("ButtonEditName", go, ui.nameClick, "Edit name");
		ui.playerNumber = Field("InputNumber", go, s => ui.numberEndEdit());
		ui.playerNumber.onValueChanged.AddListener(s => ui.numberChange());
		Btn("ButtonEditNumber", go, ui.numberClick, "Edit number");
		ui.playerMastery = Label("Mastery", go);
		Btn("ButtonContinue", go, ui.continueButton, "Continue");
		Btn("ButtonFacebook", go, ui.loginFacebookClick, "Log in with Facebook");
	}
}
