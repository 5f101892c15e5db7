using System.Collections.Generic;

/// <summary>
/// Owns the match-flow states; Game drives it with Update every frame.
/// </summary>
public class GameStateController
{
	public BaseGameState currentState;
	public EGameState currentStateEnum;
	public EGameState previousStateEnum;

	private Dictionary<EGameState, BaseGameState> stateList = new Dictionary<EGameState, BaseGameState>();

	public GameStateController()
	{
		stateList.Add(EGameState.GS_SINGLEPLAYER_INTRO, new SinglePlayerIntroState(this));
		stateList.Add(EGameState.GS_SINGLEPLAYER_INGAME, new SinglePlayerGameState(this));
		stateList.Add(EGameState.GS_SINGLEPLAYER_END, new SinglePlayerEndState(this));
		stateList.Add(EGameState.GS_3P_INTRO, new ThreePointIntro(this));
		stateList.Add(EGameState.GS_3P_INGAME, new ThreePointGameState(this));
		stateList.Add(EGameState.GS_3P_END, new ThreePointEnd(this));
		stateList.Add(EGameState.GS_TEAM_INTRO, new TeamIntroState(this));
		stateList.Add(EGameState.GS_TEAM_GAME, new TeamGameState(this));
		stateList.Add(EGameState.GS_TEAM_END, new TeamEndState(this));
		stateList.Add(EGameState.GS_RULETA_GAME, new RuletaGameState(this));
	}

	/// <summary>
	/// The new state becomes current before its OnEnterState runs, so a state may change state
	/// again from inside OnEnterState (the team intro does) and that later change stands.
	/// </summary>
	public void ChangeState(EGameState newState)
	{
		BaseGameState old = currentState;
		previousStateEnum = currentStateEnum;
		if (old != null)
			old.OnExitState();

		currentState = stateList[newState];
		currentStateEnum = newState;
		currentState.OnEnterState();
	}

	public void Update()
	{
		if (currentState != null)
			currentState.OnUpdate();
	}
}
