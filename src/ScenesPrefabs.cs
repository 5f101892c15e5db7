using System;
using UnityEngine;
using HeadlessUnity;

/// <summary>
/// The prefabs the code loads from Resources, and the assets the scenes share.
/// </summary>
public static partial class Scenes {

	/// <summary>
	/// The named models of AvatarEdit.MODEL from KAREEEM on; BOSS1..BOSS15 are "01".."15".
	/// </summary>
	static readonly string[] namedModels = { "KareemModel", "BirdModel", "ChamberModel", "ErvingModel", "JordanModel", "LisaModel",
		"MagicModel", "ManigaultModel", "MaravichModel", "MarburyModel", "PetroModel" };

	static RenderTexture skinTexture, shirtTexture;

	/// <summary>
	/// The render texture the avatar's skin camera draws into; every CustomizePlayer shows it.
	/// </summary>
	static RenderTexture SkinTexture {
		get { return skinTexture ?? (skinTexture = new RenderTexture(AvatarEditController.TEXTURE_SKIN_WIDTH, AvatarEditController.TEXTURE_SKIN_HEIGHT, 24) { name = "SkinTexture" }); }
	}

	static RenderTexture ShirtTexture {
		get { return shirtTexture ?? (shirtTexture = new RenderTexture(AvatarEditController.TEXTURE_SHIRT_WIDTH, AvatarEditController.TEXTURE_SHIRT_HEIGHT, 24) { name = "ShirtTexture" }); }
	}

	static void RegisterPrefabs() {
		Host.RegisterPrefab("Prefabs/Players/Models/GenericMaleModel", () => PlayerModelPrefab("GenericMaleModel", AvatarEdit.MODEL.GENERIC));
		Host.RegisterPrefab("Prefabs/Players/Models/GenericFemaleModel", () => PlayerModelPrefab("GenericFemaleModel", AvatarEdit.MODEL.GENERIC));
		for (int i = (int)AvatarEdit.MODEL.KAREEEM; i <= (int)AvatarEdit.MODEL.BOSS15; i++) {
			AvatarEdit.MODEL type = (AvatarEdit.MODEL)i;
			string name = type < AvatarEdit.MODEL.BOSS1 ? namedModels[i - 1] : (type - AvatarEdit.MODEL.BOSS1 + 1).ToString("00");
			Host.RegisterPrefab("Prefabs/Players/Models/" + name, () => PlayerModelPrefab(name, type));
		}

		foreach (LocationLoader.Data d in CourtData()) {
			string court = d.prefabName;
			Host.RegisterPrefab("Prefabs/" + court, () => CourtPrefab(court));
		}

		// One ball prefab for every ball of the clothing catalogue, by its item name.
		TextAsset items = Resources.Load("player_items") as TextAsset;
		foreach (string row in items.text.Split('\n')) {
			string[] f = row.Trim().Split(',');
			if (f.Length > 5 && f[3] == ItemClothing.ItemType.Balls.ToString()) {
				string ball = f[5];
				Host.RegisterPrefab("Prefabs/Balls/" + ball, () => BallPrefab(ball));
			}
		}

		RegisterMenuPrefabs();
	}

	/// <summary>
	/// The five courts LocationLoader can build, in the order of its fields (park, grafitti, gym,
	/// swag, stadium); the backdrop prefab of each is "Prefabs/" + prefabName.
	/// </summary>
	static LocationLoader.Data[] CourtData() {
		return new LocationLoader.Data[] {
			Court("Courts/Park", false, new Color(0.6f, 0.6f, 0.6f)),
			Court("Courts/Grafitti", false, new Color(0.5f, 0.5f, 0.55f)),
			Court("Courts/Gym", false, new Color(0.7f, 0.65f, 0.6f)),
			Court("Courts/Swag", true, new Color(0.45f, 0.4f, 0.5f)),
			Court("Courts/Stadium", true, new Color(0.55f, 0.55f, 0.6f))
		};
	}

	static LocationLoader.Data Court(string prefab, bool fog, Color ambient) {
		LocationLoader.Data d = new LocationLoader.Data();
		d.prefabName = prefab;
		d.isFog = fog;
		d.fogColor = new Color(0.2f, 0.2f, 0.25f);
		d.AmbienColor = ambient;
		d.offset = Vector3.zero;
		return d;
	}

	/// <summary>
	/// A LocationLoader with the five courts, for every scene that shows one.
	/// </summary>
	static LocationLoader Locations(string name, GameObject parent = null) {
		LocationLoader l = Node<LocationLoader>(name, parent);
		LocationLoader.Data[] d = CourtData();
		l.park = d[0];
		l.grafitti = d[1];
		l.gym = d[2];
		l.swag = d[3];
		l.stadium = d[4];
		return l;
	}

	/// <summary>
	/// A CustomizePlayer that shows the avatar textures the AvatarEditController cameras render.
	/// </summary>
	static CustomizePlayer PlayerCloset(string name, GameObject parent = null) {
		CustomizePlayer c = Node<CustomizePlayer>(name, parent);
		c.skinRenderTexture = SkinTexture;
		c.shirtRenderTexture = ShirtTexture;
		return c;
	}

	/// <summary>
	/// A court backdrop: the scenery, the floor (its top at y = 0; the ball knows it by the name
	/// "Court") and the hoop's animated parent "aroParent" (its "movedunk" clip shakes it).
	/// </summary>
	static GameObject CourtPrefab(string path) {
		GameObject root = Node(path.Substring(path.LastIndexOf('/') + 1));
		Node<MeshRenderer>("Scenery", root);
		BoxCollider floor = Node<BoxCollider>("Court", root);
		floor.size = new Vector3(60f, 1f, 60f);
		floor.center = new Vector3(0f, -0.5f, 0f);
		GameObject aro = Node("aroParent", root);
		aro.transform.position = BasketSpot;
		Anim(aro, new RuntimeAnimatorController("Aro").State("idle").State("movedunk", 0.5f, false, null, "idle"));
		return root;
	}

	static GameObject BallPrefab(string name) {
		GameObject root = Node(name);
		root.AddComponent<MeshRenderer>();
		root.AddComponent<SphereCollider>().radius = 0.12f;
		root.AddComponent<Rigidbody>();
		root.AddComponent<BallMenu>();
		return root;
	}

	/// <summary>
	/// A player model: PlayerModel with its Animator, the body and five hair meshes (hair items
	/// pick one by DataExtra), the "Ball" hand bone and the receiver of the animation events.
	/// </summary>
	static GameObject PlayerModelPrefab(string name, AvatarEdit.MODEL type) {
		GameObject root = Node(name);
		PlayerModel m = root.AddComponent<PlayerModel>();
		m.modelType = type;
		m.animator = Anim(root, PlayerAnimator);
		m.renderer = Node<SkinnedMeshRenderer>("Body", root);
		m.hairs = new MeshRenderer[5];
		for (int i = 0; i < m.hairs.Length; i++) {
			m.hairs[i] = Node<MeshRenderer>("Hair" + i, root);
			m.hairs[i].gameObject.SetActive(false);
		}
		// The hand at the release of a jump shot.
		Node("Ball", root).transform.localPosition = new Vector3(0f, 2.1f, 0.5f);
		// The hands the block jump raises in front of the face; its clip turns them on.
		BoxCollider hands = Inactive(Node("HandsCollider", root)).AddComponent<BoxCollider>();
		hands.center = new Vector3(0f, 2.9f, 0.35f);
		hands.size = new Vector3(1f, 1.4f, 0.3f);
		root.AddComponent<PlayerAnimEvents>();
		return root;
	}

	static RuntimeAnimatorController playerAnimator;

	/// <summary>
	/// The states, triggers, tags and events the player code uses (Player*State.cs,
	/// PlayerAnimEvents). Shared by every model.
	/// </summary>
	static RuntimeAnimatorController PlayerAnimator {
		get {
			if (playerAnimator != null) {
				return playerAnimator;
			}
			RuntimeAnimatorController c = new RuntimeAnimatorController("Player");
			foreach (string s in new[] { "idle", "idle2", "idle_noball", "waiting_to_shoot_idle", "rampage_idle", "defense_move", "standstill", "loose2",
				"Turbo_26_Walkbouncing_Left", "Turbo_26_Walkbouncing_Right" }) {
				c.State(s, 2f, true);
			}
			c.State("walk", 1f, true).Event("walk", 0.5f, "RunStep")
				.State("run1", 0.6f, true).Event("run1", 0.3f, "RunStep")
				.State("run_bounce_left", 0.6f, true).Event("run_bounce_left", 0.3f, "RunStep")
				.State("run_bounce_right", 0.6f, true).Event("run_bounce_right", 0.3f, "RunStep")
				.State("shoot", 1.2f, false, "SHOOT", "idle_noball").Event("shoot", 0.5f, "SwipeBall").Event("shoot", 0.6f, "OnAnimationEventRelaseBall")
				// The fake holds its last pose, so PlayerFaintState sees it reach 98%.
				.State("faint", 0.8f, false, "faint")
				.State("anticipate_left", 0.6f, false, "anticipateL", "run_bounce_left")
				.State("anticipate_right", 0.6f, false, "anticipateR", "run_bounce_right")
				.State("dunk", 2f, false, "dunk", "idle_noball").Event("dunk", 0.6f, "StartDunkMinigame").Event("dunk", 1.4f, "DropBallFromDunk")
				.State("jump_defense_left", 0.8f, false, null, "defense_move").Event("jump_defense_left", 0.7f, "JumpStep")
				.State("jump_defense_right", 0.8f, false, null, "defense_move").Event("jump_defense_right", 0.7f, "JumpStep")
				.State("jump_block", 1f, false, null, "idle_noball").Event("jump_block", 0.9f, "JumpStep").Active("jump_block", "HandsCollider", true)
				.State("fall", 1.5f, false, null, "idle_noball")
				.State("fall_back", 1.5f, false, null, "idle_noball")
				.State("falldown", 1.5f, false, null, "idle_noball")
				.State("win", 2.5f, false, "WIN").Event("win", 0.5f, "ClapHands");
			// The clips a defender goes on to after the block lower the hands.
			foreach (string s in new[] { "idle", "idle_noball", "defense_move", "standstill", "run1", "falldown", "loose2", "win" }) {
				c.Active(s, "HandsCollider", false);
			}
			foreach (string s in new[] { "idle", "idle_noball", "walk", "run_bounce_left", "run_bounce_right", "standstill", "loose2", "win",
				"jump_defense_left", "jump_defense_right", "jump_block", "fall", "fall_back", "falldown" }) {
				c.Trigger(s, s);
			}
			c.Trigger("run", "run1").Trigger("defense", "defense_move").Trigger("shoot", "shoot").Trigger("faint_shot", "faint").Trigger("dunk1", "dunk")
				.Trigger("anticipate_left_to_left", "anticipate_left").Trigger("anticipate_right_to_left", "anticipate_left")
				.Trigger("anticipate_left_to_right", "anticipate_right").Trigger("anticipate_right_to_right", "anticipate_right")
				.Trigger("waiting_to_shoot_idle", "rampage_idle").And("isRampage", RuntimeAnimatorController.Condition.True)
				.Trigger("waiting_to_shoot_idle", "waiting_to_shoot_idle").And("isRampage", RuntimeAnimatorController.Condition.False);
			return playerAnimator = c;
		}
	}
}
