using UnityEngine;

/// <summary>
/// Roulette (scene_loteria): one player shoots the balls Ruleta hands out. The game camera follows
/// the intro clip; a missed shot is given back, so a spent ball always ends in a prize or a cancel.
/// </summary>
public class RuletaGameState : BaseGameState {
	private bool shotPending;
	private int scoreAtShot;

	public RuletaGameState(GameStateController sm) : base(sm) { }

	public override void OnEnterState()
	{
		bEnd = false;
		start = true;
		shotPending = false;
		Game.Instance.gameTime = 0f;
		Game.Instance.cameraController.InitiStates();
		for (int i = 0; i < Game.Instance.Team1.Length; i++)
		{
			Game.Instance.Team1[i].Initialize(1, false);
			Game.Instance.Team1[i].name = "P1";
			Game.Instance.Team1[i].score = 0;
			Game.Instance.Team1[i].ChangeState(EPlayerState.PS_IDLE_NO_BALL);
		}
		Game.Instance.cameraController.ChangeState(ECameraState.CS_INTRO_SINGLEPLAYER);
		Game.Instance.canastaCheck.SetActive(true);
	}

	/// <summary>
	/// Gives the player a ball (made with Game.matBall) and waits for the shot.
	/// </summary>
	public void NewBall()
	{
		shotPending = true;
		for (int i = 0; i < Game.Instance.Team1.Length; i++)
		{
			scoreAtShot = Game.Instance.Team1[i].score;
			Game.Instance.Team1[i].ChangeState(EPlayerState.PS_WAITING_TO_SHOOT);
		}
	}

	public void CancelBall()
	{
		shotPending = false;
		for (int i = 0; i < Game.Instance.Team1.Length; i++)
			Game.Instance.Team1[i].ChangeState(EPlayerState.PS_IDLE_NO_BALL);
	}

	public override void OnUpdate()
	{
		if (Game.Instance.isPaused)
			return;
		Game.Instance.gameTime += Time.deltaTime;
		for (int i = 0; i < Game.Instance.Team1.Length; i++)
		{
			PlayerStateController p = Game.Instance.Team1[i];
			p.StepUpdate();
			// The shot is over once the player stands empty-handed and no ball of his is in the air.
			if (!shotPending || p.currentStateEnum != EPlayerState.PS_IDLE_NO_BALL)
				continue;
			bool inAir = false;
			foreach (Ball b in p.getBalls())
				if (b.gameObject.activeSelf && b.bUpInTheAir)
					inAir = true;
			if (inAir)
				continue;
			if (p.score != scoreAtShot)
				shotPending = false;
			else
				p.ChangeState(EPlayerState.PS_WAITING_TO_SHOOT);
		}
	}
}
