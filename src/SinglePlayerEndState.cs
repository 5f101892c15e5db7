using UnityEngine;

/// <summary>
/// End of a solo or versus shooting contest: players keep animating, and the mission-complete
/// panel appears after one second.
/// </summary>
public class SinglePlayerEndState : BaseGameState {
	private float t;
	private bool once;

	public SinglePlayerEndState(GameStateController sm) : base(sm) { }

	public override void OnEnterState()
	{
		t = 1f;
		once = false;
		// Powers still running end with the match (slow motion included).
		for (int i = 0; i < Game.Instance.Team1.Length; i++)
			Game.Instance.Team1[i].powerController.StopAllPowers();
		for (int i = 0; i < Game.Instance.Team2.Length; i++)
			Game.Instance.Team2[i].powerController.StopAllPowers();
	}

	public override void OnUpdate()
	{
		if (Game.Instance.isPaused)
			return;
		for (int i = 0; i < Game.Instance.Team1.Length; i++)
			Game.Instance.Team1[i].StepUpdate();
		for (int i = 0; i < Game.Instance.Team2.Length; i++)
			Game.Instance.Team2[i].StepUpdate();

		if (once)
			return;
		t -= Time.deltaTime;
		if (t <= 0f)
		{
			once = true;
			Game.Instance.uiGame.missionComplete.gameObject.SetActive(true);
		}
	}
}
