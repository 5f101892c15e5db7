/*
 * Ends a team match: hides the game ball, keeps stepping all players, and shows the
 * mission-complete UI once after about one second of unpaused time.
 */
using UnityEngine;

public class TeamEndState : BaseGameState {
	private float timeToExit;
	private float t;
	private bool once;
	private int result;


	public TeamEndState(GameStateController sm) : base(sm) { }

	public override void OnEnterState() 
	{ 
		Game.Instance.ball.gameObject.SetActive(false);
		t=1f;
		once = false;
	}

	public override void OnUpdate() 
	{
		if(Game.Instance.isPaused)
			return;
		foreach(var p in Game.Instance.Team1) p.StepUpdate();
		foreach(var p in Game.Instance.Team2) p.StepUpdate();

		if(once)
		{
			return;
		}
		// Counts down from 1; once makes the UI activation happen a single time.
		t-=Time.deltaTime;
		if(t<=0f)
		{
			once=true;
			
			Game.Instance.uiGame.missionComplete.gameObject.SetActive(true);
		}
	}

	public override void OnExitState() {

	}


	public override void OnGUIButtonPressed(string buttonNamePressed) { }
}
