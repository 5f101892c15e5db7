using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HeadlessUnity;

/// <summary>
/// The prefabs only the main menu uses: the campaign stages of the arcade road, the list rows of
/// the mail, multiplayer and achievements screens, and the tutorial hand.
/// </summary>
public static partial class Scenes {

	/// <summary>
	/// The stage prefabs MainArcadeController loads by name; GetArcadePrefab tells the scenery by
	/// these names.
	/// </summary>
	const string StageStreet = "Street_legend_formenus";
	const string StageStreetNew = "streetNew_formenus";
	const string StageSwag = "slums_formenus";
	const string StageGym = "gym_formenus";
	const string StageStadium = "pavilion_formenus";

	const string MailRowPath = "Prefabs/Menu/MailRow";
	const string MultiplayerRowPath = "Prefabs/Menu/MultiplayerRow";
	const string AchievementRowPath = "Prefabs/Menu/AchievementRow";
	/// <summary>
	/// The pointing hand of the tutorials: its child 0 holds the Animator with the "ManoTut..." clips.
	/// </summary>
	const string ManoPath = "Prefabs/Tutorial/Mano";

	static void RegisterMenuPrefabs() {
		foreach (string stage in new string[] { StageStreet, StageStreetNew, StageSwag, StageGym, StageStadium }) {
			string name = stage;
			Host.RegisterPrefab("Prefabs/" + name, () => StagePrefab(name));
		}
		Host.RegisterPrefab(MailRowPath, MailRowPrefab);
		Host.RegisterPrefab(MultiplayerRowPath, MultiplayerRowPrefab);
		Host.RegisterPrefab(AchievementRowPath, AchievementRowPrefab);
		Host.RegisterPrefab(ManoPath, ManoPrefab);
	}

	/// <summary>
	/// Where the avatar stands at mission n (0 is the start of the road): world points along the
	/// strip's centre slot (MainArcadeController.center, z 0), as iTween paths are in world space.
	/// </summary>
	static Vector3 MissionSpot(int n) {
		return new Vector3(267.3f + 4f * n, 0f, 0f);
	}

	/// <summary>
	/// A campaign stage: ArcadeController on the root, the scenery, and the world-space canvas
	/// "RoadToGlory" with the road: five mission nodes and the five paths that lead to them.
	/// </summary>
	static GameObject StagePrefab(string name) {
		GameObject root = Node(name);
		ArcadeController stage = root.AddComponent<ArcadeController>();
		Node<MeshRenderer>("Scenery", root);
		GameObject canvas = Node("RoadToGlory", root);
		canvas.AddComponent<Canvas>().renderMode = RenderMode.WorldSpace;
		RoadArcadeController road = canvas.AddComponent<RoadArcadeController>();
		stage.road = road;
		road.levels = new LevelArcadeController[5];
		road.paths = new iTweenPath[5];
		for (int i = 0; i < 5; i++) {
			LevelArcadeController level = Node<LevelArcadeController>("Level" + (i + 1), canvas);
			level.button = level.gameObject.AddComponent<Button>();
			level.button.targetGraphic = level.gameObject.AddComponent<Image>();
			level.button.onClick.AddListener(level.OnButtonLevel);
			level.textMission = Label("Text", level.gameObject);
			level.goLocked = Node("Locked", level.gameObject);
			level.goCurrent = Node("Current", level.gameObject);
			level.medals = new GameObject[] { Node("Bronze", level.gameObject), Node("Silver", level.gameObject), Node("Gold", level.gameObject) };
			road.levels[i] = level;

			iTweenPath path = Node<iTweenPath>("Path" + (i + 1), root);
			Vector3 from = MissionSpot(i), to = MissionSpot(i + 1);
			path.nodes = new List<Vector3> { from, (from + to) / 2f + Vector3.forward, to };
			road.paths[i] = path;
		}
		// Shown by UIGlory on the road screen (ArcadeController.SetRoad), for the campaign in view.
		canvas.SetActive(false);
		return root;
	}

	/// <summary>
	/// A mailbox row: the message Text first (UIMail reads the first Text) and the button that
	/// takes the gift.
	/// </summary>
	static GameObject MailRowPrefab() {
		GameObject root = Node("MailRow");
		Label("Text", root);
		Btn("ButtonOpen", root, null);
		return root;
	}

	static GameObject MultiplayerRowPrefab() {
		UIMCMultiplayerEntry entry = Node<UIMCMultiplayerEntry>("MultiplayerRow");
		GameObject root = entry.gameObject;
		entry.textRival = Label("TextRival", root);
		entry.textResult = Label("TextResult", root);
		entry.buttonPlay = Btn("ButtonAnswer", root, entry.OnButtonPlay);
		Btn("ButtonResult", root, entry.OnButtonResult);
		entry.buttonDelete = Btn("ButtonDelete", root, entry.OnButtonDelete);
		return root;
	}

	static GameObject AchievementRowPrefab() {
		UIMCAchievementEntry entry = Node<UIMCAchievementEntry>("AchievementRow");
		GameObject root = entry.gameObject;
		entry.textTitle = Label("TextTitle", root);
		entry.textDescription = Label("TextDescription", root);
		entry.textReward = Label("TextReward", root);
		entry.imageCurrency = Node<Image>("Currency", root);
		entry.spriteSoft = Resources.Load<Sprite>("Icons/softCur");
		entry.spriteHard = Resources.Load<Sprite>("Icons/hardCur");
		entry.goDone = Label("TextDone", root, "Done").gameObject;
		entry.goPaid = Label("TextPaid", root, "Collected").gameObject;
		entry.buttonCollect = Btn("ButtonCollect", root, entry.OnButtonCollect);
		return root;
	}

	static GameObject ManoPrefab() {
		GameObject root = Node<Image>("Mano").gameObject;
		Anim(Node<Image>("Hand", root).gameObject, new RuntimeAnimatorController("Mano")
			.State("ManoIdle", 1f, true)
			.State("ManoTutTapLvlSelect", 1f, true)
			.State("ManoTutSwipeInicio", 1f, true)
			.State("ManoTutSwipeLateral", 1f, true)
			.State("ManoTutSwipeLateral2", 1f, true)
			.State("ManoTutDown", 1f, true));
		return root;
	}
}
