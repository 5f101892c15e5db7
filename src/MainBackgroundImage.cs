/*
 * Sets a background plane's texture from the scene chosen in LocationLoader, then watches input
 * for a hidden nine-step gesture sequence. Swipes, quadrant taps and the play event all feed one
 * action list through AddAction, which stamps the time. Update drops the list after a one-second
 * pause, and when the list equals GetCombination it builds a fixed match and loads it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MainBackgroundImage : MonoBehaviour
{

	public string pathForSwag;
	public string pathForNewStreet;
	public string pathForStreet;
	public string pathForGym;
	public string pathForPAvillion ;
	public InputManager input;
	public MeshRenderer planeRenderer;

	/// <summary>
	/// Real time of the last recorded action; it starts at -100 so the timeout already counts as
	/// expired before any input.
	/// </summary>
	private float lastTimeCombination;
	/// <summary>
	/// Gestures entered so far, in order, compared whole against GetCombination every frame.
	/// </summary>
	private List<ESecretAction> actions;

	public enum ESecretAction {
		TAP_UPPER_LEFT,
		TAP_UPPER_RIGHT,
		TAP_LOWER_LEFT,	
		TAP_LOWER_RIGHT,
		SWIPE_UP,
		SWIPE_DOWN,
		SWIPE_LEFT,
		SWIPE_RIGHT,
		CLICK_PLAY,
	};
	// Use this for initialization
	void Start () {
		actions = new List<ESecretAction> ();
		lastTimeCombination = -100;
		Texture loadedTexture = null;
		// Each scene value picks one path; if none matches, loadedTexture stays null and the plane
		// is given no texture.
		if (LocationLoader.sceneToLoad == LocationLoader.SCENE.SWAG) {
			loadedTexture = Resources.Load (pathForSwag, typeof(Texture)) as Texture;			
		}
		if (LocationLoader.sceneToLoad == LocationLoader.SCENE.STADIUM) {
			loadedTexture = Resources.Load (pathForPAvillion, typeof(Texture)) as Texture;			
		}
		if (LocationLoader.sceneToLoad == LocationLoader.SCENE.PARK) {
			loadedTexture = Resources.Load (pathForStreet, typeof(Texture)) as Texture;			
		}
		if (LocationLoader.sceneToLoad == LocationLoader.SCENE.GYM) {
			loadedTexture = Resources.Load (pathForGym, typeof(Texture)) as Texture;			
		}
		if (LocationLoader.sceneToLoad == LocationLoader.SCENE.GRAFITTI) {
			loadedTexture = Resources.Load (pathForNewStreet, typeof(Texture)) as Texture;			
		}
		planeRenderer.material.mainTexture = loadedTexture;
		Resources.UnloadUnusedAssets ();
	}

	void OnEnable() {
		// Subscribing here and removing in OnDisable keeps the play event from reaching a disabled
		// component.
		CameraMainController.eOnPlay += ClickedPlay;
	}
	
	void OnDisable() {
		CameraMainController.eOnPlay -= ClickedPlay;
	}

	void ClickedPlay() {
		AddAction (ESecretAction.CLICK_PLAY);
	}

	void AddAction(ESecretAction a) {
		actions.Add (a);
		lastTimeCombination = Time.realtimeSinceStartup;
	}

	// Update is called once per frame
	void Update () {
		if (God.instance.tutorial.status != Tutorial.ETutorialState.T_FINISHED) {
						return;
				}

		Vector2 pos = Vector2.zero;
		switch (input.DetectSwipeWithTapPosition (ref pos)) {
		case InputManager.INPUT.SWIPE_DOWN:
			AddAction(ESecretAction.SWIPE_DOWN);
			break;
		case InputManager.INPUT.SWIPE_LEFT:
			AddAction(ESecretAction.SWIPE_LEFT);
			break;
		case InputManager.INPUT.SWIPE_RIGHT:
			AddAction(ESecretAction.SWIPE_RIGHT);
			break;
		case InputManager.INPUT.SWIPE_UP:
			AddAction(ESecretAction.SWIPE_UP);
			break;
		case InputManager.INPUT.TAP:
			// Taps split the screen at its integer half: on 1920x1080 a tap at (500, 800) has x <
			// 960 and y > 540, so it is TAP_UPPER_LEFT. A point exactly on a midline counts as
			// right or lower.
			if (pos.x < Screen.width/ 2) {
				if(pos.y > Screen.height /2) {
					AddAction(ESecretAction.TAP_UPPER_LEFT);
				}
				else {
					AddAction(ESecretAction.TAP_LOWER_LEFT);
				}
			}
			else {
				if(pos.y > Screen.height /2) {
					AddAction(ESecretAction.TAP_UPPER_RIGHT);
				}
				else {
					AddAction(ESecretAction.TAP_LOWER_RIGHT);
				}
			}
			break;
		}

		// Each action must come within one second of the previous one; otherwise the partial
		// sequence is dropped and entry starts over.
		if (Time.realtimeSinceStartup - lastTimeCombination >= 1 && actions.Count > 0) {
			if(actions.Count > 0) {
				actions.Clear ();
			}
		}

		// Matches only when the list holds exactly the nine actions in order; a wrong step blocks
		// a match until the timeout clears it.
		if (actions.ToArray ().SequenceEqual<ESecretAction> (GetCombination ())) {
			// Cleared first so the match does not start again on the next frame.
			actions.Clear();
			// Match for the first team player: 120 time limit, minimum score 40000, with medals at
			// 40000, 100000 and 200000.
			Match m = new Match();
			m.MatchData = new MatchData();
			m.MatchData.ControllerPlayer = God.usuari.userTeam.players[0];
			m.MatchData.GameType = MatchData.EGameType.None;
			m.MatchData.Ghost = null;
			m.MatchData.Items = null;
			m.MatchData.Playground = 3;
			m.MatchData.Result = null;
			m.MatchData.Objectiu = new GameObjective();
			GameObjective.Objective obj = new GameObjective.Objective();
			obj.time.type = GameObjective.TimeRestriction.ETimeRestriction.TIME;
			obj.time.timeRestriction = 120;
			obj.score.type = GameObjective.ScoreObjective.EScoreObjective.MINIMUM;
			obj.score.minimumScore = 40000;
			obj.score.bronzeScore = 40000;
			obj.score.silverScore = 100000;
			obj.score.goldScore = 200000;
			m.MatchData.Objectiu.objective = obj;
			m.HardReward = new int[3];
			m.SoftReward = new int[3];
			m.ExpReward = new int[3];
			God.matchToPlay = m;
			SceneJumper.PrepareAndLoadMatch(m, God.usuari.userTeam.players[0],null);
		}

	}

	/// <summary>
	/// Taps upper-left, upper-right, lower-right, lower-left; swipes up, down, left, right; then
	/// play.
	/// </summary>
	ESecretAction[] GetCombination () {
		return new ESecretAction[] {ESecretAction.TAP_UPPER_LEFT,ESecretAction.TAP_UPPER_RIGHT,ESecretAction.TAP_LOWER_RIGHT,ESecretAction.TAP_LOWER_LEFT,ESecretAction.SWIPE_UP,ESecretAction.SWIPE_DOWN,ESecretAction.SWIPE_LEFT,ESecretAction.SWIPE_RIGHT,ESecretAction.CLICK_PLAY};
	}
}
