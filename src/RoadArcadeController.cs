/*
 * Drives a campaign map where the player walks along a road of numbered missions. Initialize hands
 * each level its match and numbers them from 1. SetPlayerAtMission puts the player at the end of
 * that mission's path. AdvanceMission animates a run along a path. Both use the same 1-based
 * mission index into paths.
 */
using UnityEngine;

public class RoadArcadeController : MonoBehaviour {
public LevelArcadeController[] levels;
public iTweenPath[] paths;
[HideInInspector] public int currentMisison = 0;
[HideInInspector] public int campaignNumber = 0;
[HideInInspector] public PlayerArcadeMenuController player;
Match[] matches;
/// <summary>
/// _matches must hold at least as many entries as levels, because entry i goes to level i + 1.
/// </summary>
public void Initialize(Match[] _matches) {
        matches = _matches;
        int cw = 0;
        int cm = 1;
        God.instance.GetPlayerCurrentWorldAndMission(ref cw, ref cm);
        for (int i = 0; i < levels.Length; i++) {
                levels[i].Initialize(_matches[i], campaignNumber, i + 1, cw, cm);
        }
}

public void SetPlayerAtMission(int n) {
	currentMisison = n;
	// Missions are 1-based, so mission n uses paths[n - 1]. The player stands on that path's last
	// node, the point where the road reaches the mission.
	iTweenPath p = paths[n - 1];
	player.transform.position = new Vector3(p.nodes[p.nodeCount - 1].x, p.nodes[p.nodeCount - 1].y, p.nodes[p.nodeCount - 1].z);
	player.transform.rotation = Quaternion.LookRotation(Vector3.right + Vector3.up * 0.7f);
	if (player.customizer != null && player.customizer.Model != null) {
		player.customizer.Model.animator.Play("idle");
	}
}

public void UpdateRoad(int currentW, int currentM) {
	for (int i = 0; i < levels.Length; i++) {
		levels[i].UpdateLevel(currentW, currentM);
	}
}

public void AdvanceMission(bool start) {
	
	// With start false, the index moves on first, so mission 2 becomes 3 and the run follows
	// paths[2]. With start true, it replays the path to the current mission.
	if (!start) {
		currentMisison ++;
	}
	
	player.customizer.Model.animator.SetTrigger("run");
	// When not starting, movetopath lets iTween first bring the player to the path's first node.
	// OnCompleteRun is sent to the player's object when the 2.5 second run ends.
	iTween.MoveTo(player.gameObject, iTween.Hash( "path", paths[currentMisison - 1].nodes.ToArray(), "name", "newmission", "orienttopath", true, "time", 2.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", player.gameObject, "oncomplete", "OnCompleteRun", "movetopath", start ? false : true));
	
	int cw = 0;
	int cm = 1;
	God.instance.GetPlayerCurrentWorldAndMission(ref cw, ref cm);
	UpdateRoad(cw, cm);
  }

}
