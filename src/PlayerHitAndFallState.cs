/*
 * Plays a fall-down and drops any ball held. After 2 seconds, the player fights for a loose ball,
 * or returns to its previous state when someone holds the ball.
 */
using UnityEngine;

public class PlayerHitAndFallState : BasePlayerState 
{	
	private float time;

	public PlayerHitAndFallState(PlayerStateController pc) : base(pc)
	{

	}

	public override void OnEnterState()
	{
		playerController.ResetAllTriggers();
		playerController.animator.SetTrigger("falldown");
	    time = 2f;
		if (playerController.hasBall)
		{
			playerController.DropBall();
		}

	}

	public override void OnExitState()
	{
	}

	public override void OnUpdate()
	{
		base.OnUpdate();

		time -= Time.deltaTime;
		if (time <= 0)
		{
			if (Game.Instance.ball.player == null)
			{
				playerController.ChangeState(EPlayerState.PS_TEAM_MODE_FIGHT_FOR_BALL);
			}
			else
			{
				playerController.ChangeState(playerController.previousStateEnum);
			}
		}
	}
	public override void OnUpdate(ref bool finished)
	{
	}
}
