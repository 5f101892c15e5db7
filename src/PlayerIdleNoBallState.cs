using UnityEngine;

/// <summary>
/// Stands without the ball: after losing it, at the end of a possession or of the match, and in
/// the roulette between shots. A ball still in the hands is dropped.
/// </summary>
public class PlayerIdleNoBallState : BasePlayerState
{
    public PlayerIdleNoBallState(PlayerStateController pc) : base(pc) { }

    public override void OnEnterState()
    {
        if (playerController.hasBall)
        {
            playerController.DropBall();
        }
        playerController.hasBall = false;
        playerController.playerIsBouncing = false;

        playerController.ResetAllTriggers();
        playerController.animator.SetTrigger("idle_noball");
    }
}
