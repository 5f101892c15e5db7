using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The new player's tutorial: the phase (status) and the step within it, and the registered screen
/// parts (lTutorials) that lock buttons and show hints for them. Winning the tutorial matches moves
/// the phase on (UIMissionComplete.AdvanceTutorial); the two phases played in the menus end when
/// DoMagicStep passes their last step. The side tutorials (daily missions, multiplayer, events,
/// fire ball, challenge, rank up) each run once, after the main one; their completion is kept in
/// PlayerPrefs.
/// </summary>
public class Tutorial {

	public enum ETutorialState {
		/// <summary>
		/// First phase, up to the first win (the results screen's step 8 leads to the match's step 9).
		/// </summary>
		T_FASE1,
		T_FASE2_ARCADE,
		T_FASE3,
		T_FASE4_ITEM,
		T_FASE5,
		T_FASE6_BOSS,
		T_FASE7_NEW_MEMBER,
		T_FINISHED
	}

	/// <summary>
	/// Last steps of the menu phases: the item phase ends on leaving the team screen (step 10), the
	/// new-member phase on leaving the draft (step 7).
	/// </summary>
	const int LAST_STEP_ITEM = 10;
	const int LAST_STEP_NEW_MEMBER = 7;

	private ETutorialState _status;
	private bool _isMission;

	/// <summary>
	/// -1 when no tutorial is running.
	/// </summary>
	public int step;
	/// <summary>
	/// Holds the match (states, powers, players) while a coach popup is open.
	/// </summary>
	public bool freeze;
	/// <summary>
	/// Lets the one-on-one clock run during the boss phase.
	/// </summary>
	public bool shouldCountTime1v1 = true;
	public bool isMultiplayer;
	public bool isEvents;
	public bool isPWChange;
	public List<ITutorial> lTutorials = new List<ITutorial>();

	/// <summary>
	/// Setting T_FINISHED sets step to -1; another phase starts at step 0 when none was running.
	/// </summary>
	public ETutorialState status {
		get { return _status; }
		set {
			_status = value;
			if (value == ETutorialState.T_FINISHED) {
				step = -1;
			} else if (step < 0) {
				step = 0;
			}
		}
	}

	/// <summary>
	/// The daily-missions tutorial is running; it counts as done once this is cleared.
	/// </summary>
	public bool isMission {
		get { return _isMission; }
		set {
			if (_isMission && !value) {
				Complete("mission");
			}
			_isMission = value;
		}
	}

	/// <summary>
	/// Enters a phase at its first step, keeps it in the user's save and refreshes the screens.
	/// </summary>
	public void SetState(ETutorialState state) {
		status = state;
		step = (state == ETutorialState.T_FINISHED) ? -1 : 0;
		if (God.usuari != null) {
			God.usuari.tutorialState = state;
			God.gameStates.saveUser();
		}
		DoMagic();
	}

	/// <summary>
	/// Refreshes every registered screen part for the current phase and step; destroyed ones are
	/// dropped.
	/// </summary>
	public void DoMagic() {
		lTutorials.RemoveAll(IsGone);
		foreach (ITutorial t in lTutorials.ToArray()) {
			if (!IsGone(t)) {
				t.SetState();
			}
		}
	}

	/// <summary>
	/// Next step; past the last step of the item phase the tutorial goes on to T_FASE5, past that
	/// of the new-member phase it is finished.
	/// </summary>
	public void DoMagicStep() {
		step++;
		if (status == ETutorialState.T_FASE4_ITEM && step > LAST_STEP_ITEM) {
			SetState(ETutorialState.T_FASE5);
		} else if (status == ETutorialState.T_FASE7_NEW_MEMBER && step > LAST_STEP_NEW_MEMBER) {
			SetState(ETutorialState.T_FINISHED);
		} else {
			DoMagic();
		}
	}

	public bool IsFinished() {
		return status == ETutorialState.T_FINISHED;
	}

	/// <summary>
	/// Ends the whole tutorial, the side tutorials included.
	/// </summary>
	public void SkipAll() {
		foreach (string name in SIDE_TUTORIALS) {
			Complete(name);
		}
		_isMission = false;
		isMultiplayer = false;
		isEvents = false;
		isPWChange = false;
		freeze = false;
		shouldCountTime1v1 = true;
		SetState(ETutorialState.T_FINISHED);
	}

	public bool ShouldShowMisisonTutorial() { return ShouldShow("mission"); }
	public bool ShouldShowMultiplayerTutorial() { return ShouldShow("multiplayer"); }
	public bool ShouldShowEventsTutorial() { return ShouldShow("events"); }
	public bool ShouldShowFireTutorial() { return ShouldShow("fireball"); }
	public bool ShouldShowChallengeTutorial() { return ShouldShow("challenge"); }
	public bool ShouldShowRankUpTutorial() { return ShouldShow("rankup"); }

	public void CompleteMultiplayer() { Complete("multiplayer"); }
	public void CompleteEvents() { Complete("events"); }
	public void CompleteFireBall() { Complete("fireball"); }
	public void CompleteChellenge() { Complete("challenge"); }
	public void CompleteRankUp() { Complete("rankup"); }

	static readonly string[] SIDE_TUTORIALS = { "mission", "multiplayer", "events", "fireball", "challenge", "rankup" };

	/// <summary>
	/// A side tutorial shows once the main one is finished (they reuse step) and until it is done.
	/// </summary>
	private bool ShouldShow(string name) {
		return IsFinished() && PlayerPrefs.GetInt("tutorial_done_" + name, 0) == 0;
	}

	private void Complete(string name) {
		PlayerPrefs.SetInt("tutorial_done_" + name, 1);
	}

	private static bool IsGone(ITutorial t) {
		return t == null || (t is Object && (Object)t == null);
	}
}
