/*
 * On entry, a held ball is dropped through DropBall, the animator triggers are cleared, and the
 * loose2 clip starts.
 */
using UnityEngine;

/// <summary>
/// Defeat pose on the end screen.
/// </summary>
public class PlayerLooseState : BasePlayerState
{
    public PlayerLooseState(PlayerStateController pc) : base(pc) { }

    public override void OnEnterState()
    {
        if (playerController.hasBall)
        {
            playerController.DropBall();
        }
        // Clears triggers left set by earlier states, so none of them fires after loose2.
        playerController.ResetAllTriggers();
        playerController.animator.SetTrigger("loose2");
    }
}
