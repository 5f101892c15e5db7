/*
 * Makes a defender jump to block. It snaps to face its marked attacker on the floor plane, plays
 * jump_block, and after 1 second of Time.deltaTime returns to PS_COVERING, in the same way whether
 * controlled or AI.
 */
using UnityEngine;

public class PlayerJumpBlockState : BasePlayerState
{
    private float time;

    public PlayerJumpBlockState(PlayerStateController pc) : base(pc)
    {
    }

    public override void OnEnterState()
    {
        playerController.ResetAllTriggers();
        playerController.animator.SetTrigger("jump_block");
        time = 1;
        // playerDefending must be set on entry, as it is read without a check.
        Vector3 dir = playerController.playerDefending.transform.position - playerController.transform.position;
        dir.y = 0;
        Quaternion desiredQ = Quaternion.LookRotation(dir.normalized);
        playerController.transform.rotation = desiredQ;
    }

    public override void OnExitState()
    {

    }

    public override void OnUpdate()
    {
        base.OnUpdate();

        if (playerController.isControlled)
        {
            time -= Time.deltaTime;
            if (time <= 0)
            {
                playerController.ChangeState(EPlayerState.PS_COVERING);
            }
        }
        else
        {
            time -= Time.deltaTime;
            if (time <= 0)
            {
                playerController.ChangeState(EPlayerState.PS_COVERING);
            }
        }
    }
}
