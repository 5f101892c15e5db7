using UnityEngine;
using System.Collections;

/// <summary>
/// Root of the main-menu UI (God.UIActual). Holds the screens and the body, footer and header
/// Animators, and shows one screen at a time.
/// </summary>
public class UIHome : MonoBehaviour {

	/// <summary>
	/// The objects (body and footer) that make up one screen; they are active only while it is
	/// the current one.
	/// </summary>
	[System.Serializable]
	public class HomeScreen {
		public EHomeSrcreen screen;
		public GameObject[] objects;
	}

	public static UIHome Instance;

	public Animator animBody;
	public Animator animFooter;
	public Animator animHeader;

	public UIHeader uiHeader;
	public UIArcade uiArcade;
	public UIGlory uiGlory;
	public UIPlayerSelect uiPlayerSelect;
	public UIEvents uiEvents;
	public UIMultiplayer uiMultiplayer;
	public UITeamManager uiTeamManager;
	public UILegendaryDraft uiLegendaryDraft;
	public UIMail uiMail;

	public HomeScreen[] screens;

	private EHomeSrcreen currentScreen = EHomeSrcreen.HS_UNKNOWN;

	void Awake() {
		Instance = this;
		God.UIActual = gameObject;
		// Nothing shows until the first SetCurrentScreen.
		foreach (HomeScreen s in screens) {
			foreach (GameObject go in s.objects) {
				if (go != null)
					go.SetActive(false);
			}
		}
	}

	void Start() {
		// Where the last scene asked to land; the flags are used once.
		EHomeSrcreen landing = EHomeSrcreen.HS_ARCADE;
		if (MainArcadeController.goToArcade) {
			MainArcadeController.goToArcade = false;
			landing = EHomeSrcreen.HS_GLORY;
		}
		if (UIMultiplayer.goToMultiplayer) {
			UIMultiplayer.goToMultiplayer = false;
			landing = EHomeSrcreen.HS_MULTIPLAYER;
		}
		if (UITeamManager.goToTeamManager) {
			UITeamManager.goToTeamManager = false;
			landing = EHomeSrcreen.HS_TEAM_MANAGER;
		}
		StartCoroutine(Init(landing));
	}

	/// <summary>
	/// Waits one frame so every Start (the arcade pool included) has run, fills the campaign road,
	/// then opens the landing screen unless another screen was opened meanwhile.
	/// </summary>
	IEnumerator Init(EHomeSrcreen landing) {
		yield return null;
		if (uiGlory.mainArcade != null)
			yield return StartCoroutine(uiGlory.mainArcade.cInitFill());
		if (currentScreen == EHomeSrcreen.HS_UNKNOWN)
			SetCurrentScreen(landing);
	}

	/// <summary>
	/// Makes screen the current one: the Animators' "Screen" parameter takes its value, its
	/// objects are shown and every other screen's hidden, and its BaseUI screens refresh.
	/// </summary>
	public void SetCurrentScreen(EHomeSrcreen screen) {
		currentScreen = screen;
		if (animBody.GetInteger("Screen") != (int)screen) {
			animBody.SetInteger("Screen", (int)screen);
			animFooter.SetInteger("Screen", (int)screen);
			animHeader.SetInteger("Screen", (int)screen);
		}

		foreach (HomeScreen s in screens) {
			if (s.screen == screen)
				continue;
			foreach (GameObject go in s.objects) {
				if (go != null && go.activeSelf)
					go.SetActive(false);
			}
		}
		foreach (HomeScreen s in screens) {
			if (s.screen != screen)
				continue;
			foreach (GameObject go in s.objects) {
				if (go == null)
					continue;
				go.SetActive(true);
				BaseUI ui = go.GetComponent<BaseUI>();
				if (ui != null)
					ui.UpdateData();
				// The daily missions' side tutorial starts the first time their screen shows.
				TutorialDailyMisisons missions = go.GetComponent<TutorialDailyMisisons>();
				if (missions != null)
					missions.ThisScreenVisible();
			}
		}
		uiHeader.UpdateData();
	}
}
