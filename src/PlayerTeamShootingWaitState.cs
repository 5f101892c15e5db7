/*
 * After a shot, waits and does nothing once the possession has scored. A 0.01 s timer switches to
 * the shot camera once, because distanceToCanasta is then zeroed. After 2.5 s of TimeManagement
 * time with no ball holder, the player goes to fight for the ball.
 */
using UnityEngine;

public class PlayerTeamShootingWaitState : BasePlayerState
{
	private float remaining;
	private float distanceToCanasta;
	private float t;

	public PlayerTeamShootingWaitState(PlayerStateController pc) : base(pc)
	{
	}

	public override void OnEnterState()
	{
		remaining = 2.5f;
		distanceToCanasta = GetDistanceToBasket();
		t = 0.01f;
	}

	public override void OnExitState()
	{

	}

	public override void OnUpdate()
	{
		base.OnUpdate();
		if (Game.Instance.possessionScored)
		{
			return;
		}
		if (distanceToCanasta >= 0.1f)
		{
			t -= Time.deltaTime;
			if (t <= 0)
			{
				distanceToCanasta = 0;
				Game.Instance.cameraController.ChangeState(ECameraState.CS_TEAM_SHOOT);
			}
		}

		remaining -= TimeManagement.GetDT();
		if (remaining <= 0 && Game.Instance.ball.player == null)
		{
			playerController.ChangeState(EPlayerState.PS_TEAM_MODE_FIGHT_FOR_BALL);
			return;
		}
	}
}
