using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The match scene's root: what every game script reads about the match (teams, ball, basket,
/// cameras, UI, objectives, clocks) and the match-flow state machine, which it creates and drives.
/// The match itself is God.matchToPlay, set by SceneJumper before the scene loads.
/// </summary>
public class Game : MonoBehaviour
{
	public enum GAME_TYPE { SINGLEPLAYER, VS_COMPUTER_THROW, THREE_POINT, TEAM_ONE_VS_ONE, RULETA }

	private static Game instance;
	public static Game Instance { get { return instance; } }
	public static bool isMultiplayer;

	[Header("Mode")]
	public GAME_TYPE gameType;
	public bool powerUpsEnabled = true;

	[Header("Court")]
	public PlayerStateController[] Team1;
	public PlayerStateController[] Team2;
	public Transform canasta;
	public GameObject canastaCheck;
	public Ball ball;
	public Material matBall;
	public BallCart[] carts;
	public Transform startingShoot1;
	public Transform startingShoot2;
	public Transform freeThrowPosition1;
	public Transform freeThrowPosition2;
	public Transform freeThrowPositionCenter;
	public PositionsData positionsData;

	[Header("Camera and UI")]
	public CameraStateController cameraController;
	public CutSceneMaker cutscene1;
	public CutSceneMaker cutscene2;
	public Replay replay;
	public UIGameManager uiGame;
	public GameObject vignetting;

	[HideInInspector] public Animator animatorAro;
	[System.NonSerialized] public Match match;
	[System.NonSerialized] public MatchData matchData;
	[System.NonSerialized] public GameObjective gameObjectives;
	[System.NonSerialized] public GameStateController gameStateController;
	[System.NonSerialized] public List<IPause> pausableObjects = new List<IPause>();

	[HideInInspector] public bool isPaused;
	/// <summary>Seconds since the match started (ghost event times).</summary>
	[HideInInspector] public float gameTime;
	/// <summary>Seconds left on a timed match.</summary>
	[HideInInspector] public float timeLeft;

	// One on one possession
	[HideInInspector] public int teamAttacking = 1;
	[HideInInspector] public bool possessionScored;
	[HideInInspector] public float possessionTime = 24f;
	[HideInInspector] public float penaltyFiveSecondsTime = 5f;
	[HideInInspector] public bool posessionShot;
	[HideInInspector] public bool isCountingPosession;
	[HideInInspector] public bool isCountingPenaltyFiveSecond;

	void Awake()
	{
		instance = this;
		match = God.matchToPlay;
		matchData = match != null ? match.MatchData : null;
		gameObjectives = matchData != null ? matchData.Objectiu : null;
		isMultiplayer = matchData != null && matchData.GameType == MatchData.EGameType.Multiplayer;
		timeLeft = gameObjectives != null && gameObjectives.objective != null ? gameObjectives.objective.time.timeRestriction : 0;
		gameStateController = new GameStateController();
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	void Update()
	{
		// The first state is entered on the first frame, once every object of the scene has run
		// its Awake and Start.
		if (gameStateController.currentState == null)
			gameStateController.ChangeState(FirstState());
		gameStateController.Update();
		UpdateMatchClock();
	}

	EGameState FirstState()
	{
		switch (gameType)
		{
			case GAME_TYPE.THREE_POINT: return EGameState.GS_3P_INTRO;
			case GAME_TYPE.TEAM_ONE_VS_ONE: return EGameState.GS_TEAM_INTRO;
			case GAME_TYPE.RULETA: return EGameState.GS_RULETA_GAME;
			default: return EGameState.GS_SINGLEPLAYER_INTRO;
		}
	}

	/// <summary>
	/// The match clock runs while a match is being played: started, not ended, not paused nor
	/// frozen by the tutorial (in the boss tutorial, only when it lets the 1v1 clocks run).
	/// </summary>
	void UpdateMatchClock()
	{
		BaseGameState s = gameStateController.currentState;
		if (!(s is SinglePlayerGameState || s is ThreePointGameState || s is TeamGameState))
			return;
		if (!s.start || s.bEnd || isPaused || God.instance.tutorial.freeze)
			return;
		if (God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE6_BOSS && !God.instance.tutorial.shouldCountTime1v1)
			return;
		timeLeft = Mathf.Max(0f, timeLeft - Time.deltaTime);
	}

	/// <summary>
	/// Freezes or resumes the match and every registered pausable object.
	/// </summary>
	public void SetPaused(bool pause)
	{
		if (isPaused == pause)
			return;
		isPaused = pause;
		for (int i = 0; i < pausableObjects.Count; i++)
		{
			if ((pausableObjects[i] as Object) == null)
				continue;
			if (pause)
				pausableObjects[i].OnPause();
			else
				pausableObjects[i].OnResum();
		}
	}

	/// <summary>
	/// Screen vignette shown while the user's bullet time runs.
	/// </summary>
	public void SetVignetting(bool on)
	{
		if (vignetting != null)
			vignetting.SetActive(on);
	}

	public PlayerStateController GetPlayerWithBall()
	{
		foreach (PlayerStateController p in Team1)
			if (p != null && p.hasBall)
				return p;
		foreach (PlayerStateController p in Team2)
			if (p != null && p.hasBall)
				return p;
		return null;
	}

	public bool IsAnyoneWithBall()
	{
		return GetPlayerWithBall() != null;
	}

	/// <summary>
	/// The player of the other team guarding attacker, or null.
	/// </summary>
	public PlayerStateController GetDefenderFromAttacker(PlayerStateController attacker)
	{
		if (attacker == null)
			return null;
		PlayerStateController[] defenders = attacker.team == 1 ? Team2 : Team1;
		foreach (PlayerStateController p in defenders)
			if (p != null && p.playerDefending == attacker)
				return p;
		return null;
	}

	/// <summary>
	/// Indoor courts (gym, stadium) have a parquet floor; the others are cement.
	/// </summary>
	public static bool isParket()
	{
		return LocationLoader.sceneToLoad == LocationLoader.SCENE.GYM || LocationLoader.sceneToLoad == LocationLoader.SCENE.STADIUM;
	}

	/// <summary>
	/// The court being played, counted from 1 (picks the ambient sound).
	/// </summary>
	public static int getPlaygroundType()
	{
		return (int)LocationLoader.sceneToLoad + 1;
	}
}
