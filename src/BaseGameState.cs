using UnityEngine;

/// <summary>
/// Base of the match-flow states. A state that calls base.OnEnterState waits for the goal bubble's
/// countdown: the bubble's end calls StartGame, which sets start.
/// </summary>
public class BaseGameState
{
	public GameStateController stateManager;
	public bool start;
	public bool bEnd;

	public BaseGameState(GameStateController sm)
	{
		stateManager = sm;
	}

	public virtual void OnEnterState()
	{
		start = false;
		if (Game.Instance.uiGame != null)
			Game.Instance.uiGame.bubbleBox.StartCountDown();
	}

	public virtual void OnUpdate() { }

	public virtual void OnExitState() { }

	public virtual void OnGUIButtonPressed(string buttonNamePressed) { }

	/// <summary>
	/// Lets play run: after the countdown, and again after each resume from the pause screen.
	/// </summary>
	public void StartGame()
	{
		start = true;
		if (Game.Instance.isPaused)
			Game.Instance.SetPaused(false);
	}
}
