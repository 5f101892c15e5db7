using UnityEngine;

/// <summary>
/// Root of a campaign stage prefab ("Prefabs/..._formenus"): the scenery and, in its child
/// "RoadToGlory" (a world-space Canvas), the campaign road with one node per mission.
/// </summary>
public class ArcadeController : MonoBehaviour {
	public RoadArcadeController road;

	[HideInInspector] public PlayerArcadeMenuController player;
	/// <summary>
	/// Distance moved and start position of the current slide; kept here by MainArcadeController.
	/// </summary>
	[HideInInspector] public float accum;
	[HideInInspector] public Vector3 initialPos;

	/// <summary>
	/// Fills the road's mission nodes with the campaign's matches.
	/// </summary>
	public void Initialize(Campaign campaign) {
		road.player = player;
		road.campaignNumber = God.arcadeData.IndexOf(campaign);
		road.Initialize(campaign.Matches.ToArray());
	}

	/// <summary>
	/// Places the avatar on mission 1..5 of this road.
	/// </summary>
	public void SetPlayerAtMission(int mission) {
		road.player = player;
		road.SetPlayerAtMission(mission);
	}

	/// <summary>
	/// Runs the avatar to the next mission; with start it runs the path of the current one.
	/// </summary>
	public void AdvanceMission(bool start = false) {
		road.player = player;
		road.AdvanceMission(start);
	}

	public void SetRoad(bool visible) {
		transform.FindChild("RoadToGlory").gameObject.SetActive(visible);
	}
}
