/*
 * Walks the ball carrier in from the intro attack spot to its current court position at the start
 * of a possession, then starts play. Entry teleports it to introAttack, faces the target, plays a
 * walk-bounce clip and flags the matching defender to reset its cover jump. OnUpdate then moves it
 * forward at 1 unit per TimeManagement.GetDT() until arrival. On arrival, FinishedGoTo puts the
 * defender into covering and the carrier into idle bouncing, starts possession counting and picks
 * the camera by attacking team.
 */
using UnityEngine;

public class PlayerStartAttackState : BasePlayerState
{
	private Vector3 destinyPos;
	private Quaternion rFinal;
	private Quaternion rStart;
	private Vector3 dirMove;
	private float lerp;
	public int state;

	public PlayerStartAttackState(PlayerStateController pc) : base(pc)
	{
	}

	public override void OnEnterState()
	{
		base.OnEnterState();

		playerController.playerBounced = true;

		playerController.playerIsBouncing = true;
		playerController.input.Reset();

		playerController.transform.position = Game.Instance.positionsData.introAttack.position;

		// ends exactly where the player bounce normaly
		destinyPos = playerController.currentPos.transform.position;

		rFinal = Quaternion.LookRotation((destinyPos - playerController.transform.position).normalized);

		Debug.DrawRay(destinyPos, Vector3.up, Color.green, 4f);
		playerController.ResetAllTriggers();

		if (playerController.handBouncing == 1)
		{
			playerController.animator.Play("Turbo_26_Walkbouncing_Right");
		}
		else
		{
			playerController.animator.Play("Turbo_26_Walkbouncing_Left");
		}

		// Only step 3 is used. Setting the rotation directly points the forward walk at the target
		// from the first frame.
		state = 3;
        playerController.transform.rotation = rFinal;
        PlayerStateController c = Game.Instance.GetDefenderFromAttacker(playerController);
		if (c != null)
		{
			c.shouldResetCoverJump = true;
		}
	}

	public override void OnUpdate()
	{
		base.OnUpdate();

		// poll for input
		if (playerController.input.DetectInput(playerController))
		{
		}

		if (state == 3) // move forward to bounce target
		{
			// Distance on the floor plane. When this frame's step would reach the target, the
			// carrier snaps onto it, so the walk cannot overshoot.
			float distY = Vector2.Distance(new Vector2(playerController.transform.position.x, playerController.transform.position.z), new Vector2(destinyPos.x, destinyPos.z));
			dirMove = playerController.transform.forward;
			dirMove.y = 0;

			Vector3 dMove = dirMove * 1f * TimeManagement.GetDT();

			float dMoveMag = dMove.magnitude;

			if (distY <= dMoveMag)
			{
				playerController.transform.position = destinyPos;
				FinishedGoTo();
			}
			else
			{
				playerController.transform.position += dMove;
			}
		}
	}

	private void FinishedGoTo()
	{
		state = 0;
		// The matching defender, if any, switches to covering as play starts.
		PlayerStateController c = Game.Instance.GetDefenderFromAttacker(playerController);
		if (c != null)
		{
			c.ChangeState(EPlayerState.PS_COVERING);
		}
		playerController.ChangeState(EPlayerState.PS_TEAM_IDLE_BOUNCING);

		Game.Instance.isCountingPosession = true;

		// Change to attack
		if (Game.Instance.teamAttacking == 1)
		{
			Game.Instance.cameraController.immediateTransition = false;
			Game.Instance.cameraController.ChangeState(ECameraState.CS_TEAM_ATTACK);
		}
		else // Change to defend
		{
			Game.Instance.cameraController.immediateTransition = false;
			Game.Instance.cameraController.ChangeState(ECameraState.CS_TEAM_DEFENSE);
		}
	}
}
