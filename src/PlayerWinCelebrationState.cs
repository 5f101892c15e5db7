/*
 * Plays the win animation and reports completion through the ref flag once the WIN-tagged
 * animation reaches its end; the parameterless update does nothing.
 */
using UnityEngine;

public class PlayerWinCelebrationState : BasePlayerState
{
    public PlayerWinCelebrationState(PlayerStateController pc) : base(pc) { }

    override public void OnEnterState()
    {
        playerController.ResetAllTriggers();
        playerController.animator.SetTrigger("win");
    }

    override public void OnExitState() { }

    override public void OnUpdate(ref bool finished)
    {
        if (playerController.animator.GetCurrentAnimatorStateInfo(0).IsTag("WIN"))
        {
            // A threshold of 0.99999 treats the clip as finished only at its very end.
            if (playerController.animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.99999f)
            {
                finished = true;
            }
        }
    }

    override public void OnUpdate() { }
}
