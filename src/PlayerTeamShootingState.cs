/*
 * Starts a shot. An AI shooter's shot speed is computed first. The ball's points come from the
 * input, with 1 raised to 2, and the shoot animation is triggered with that value before replay
 * recording begins. Each frame the shooter turns toward the canasta on the floor plane.
 */
using UnityEngine;

public class PlayerTeamShootingState : BasePlayerState
{
	private float timeToChangeCamera;
	private float distanceToCanasta;

	public PlayerTeamShootingState(PlayerStateController pc) : base(pc)
	{

	}

	public override void OnEnterState()
	{
		if (!playerController.isControlled)
        {
            playerController.input.calculateSpeed(playerController);
        }


		if (playerController.hasBall && playerController.CurrentBall!=null)
        {
            if (playerController.input.Points == 1)
            {
                playerController.CurrentBall.points = 2;
            }
            else
            {
                playerController.CurrentBall.points = playerController.input.Points;
            }
		}

        playerController.animator.SetInteger("shotPoints", playerController.CurrentBall.points);
        playerController.ResetAllTriggers();
		playerController.animator.SetTrigger("shoot");

		playerController.playerIsBouncing = false;

		Game.Instance.replay.StartRecording();

		distanceToCanasta = GetDistanceToBasket();
    }

	public override void OnExitState()
	{

	}

	public override void OnUpdate()
	{
        Vector3 dir = Game.Instance.canasta.transform.position - playerController.transform.position;
		dir.y = 0;
		Quaternion desiredQ = Quaternion.LookRotation(dir.normalized);
		// A factor of deltaTime*4 turns the body smoothly over several frames instead of snapping.
		playerController.transform.rotation = Quaternion.Lerp(playerController.transform.rotation, desiredQ, Time.deltaTime * 4);
    }
}
