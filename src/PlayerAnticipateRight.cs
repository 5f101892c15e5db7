/*
 * Runs the attacker's feint to the right, mirroring the left feint. On entry it picks a time
 * scale, tells the defender to restart its cover, and aims a direction 30 degrees off the path to
 * the next right position. Each update fires the feint animation after a three-update delay and
 * switches to going to the basket once the anticipateR animation passes 80 percent. A controlled
 * player whose handBouncing was -1 gets a 0.25 s window at 0.1 scale. A computer player's scale
 * comes from the defender's defense minus its own velocity. Exiting restores normal time.
 */
using UnityEngine;

public class PlayerAnticipateRight : BasePlayerState
{
    Quaternion rStart, rInit;
    public float time;
    float scale;
    bool scaledUpdated;
    int framesUntilStartAnim;

    public PlayerAnticipateRight(PlayerStateController p) : base(p) { }

    override public void OnEnterState()
    {
        base.OnEnterState();
        // Starting at -1 makes the countdown read as expired unless the controlled slow-motion
        // case below sets it to 0.25.
        time = -1;

        scale = 1.0f;
        if (playerController.handBouncing == -1 && playerController.isControlled)
        {
            scale = 0.1f;
            time = 0.25f;
            TimeManagement.SetTimeScale(scale);
        }

        scaledUpdated = false;
        // The trigger fires on the third OnUpdate, after which the counter sits at -1.
        framesUntilStartAnim = 3;

        playerController.ResetAllTriggers();

        // Scale for IA
        if (!playerController.isControlled)
        {
            PlayerStateController defender = Game.Instance.GetDefenderFromAttacker(playerController);
            if (defender == null)
            {
                TimeManagement.SetTimeScale(1.0f);
            }
            else
            {
                // The higher the more control he has
                int controlRatio = (defender.skills.defense - playerController.skills.velocity);

                // Balancing correction
                float lerpStart = -0.0042499998f;
                // lerpEnd works out to 0.525, so a controlRatio of 50 gives -0.2125 + 0.525 =
                // 0.3125, and the result stays between 0.95 and 0.1.
                float lerpEnd = 0.1f - lerpStart * 100.0f;

                scale = controlRatio <= -100 ? 0.95f :
                                controlRatio >= 100 ? 0.1f :
                                lerpStart * controlRatio + lerpEnd;         // 0.95 ; 0.1
            }
        }

        // Tells the defender, if any, to restart its cover on the new feint.
        PlayerStateController c = Game.Instance.GetDefenderFromAttacker(playerController);
        if (c != null)
        {
            c.shouldResetCoverJump = true;
        }

        PositionData finalPos = playerController.currentPos.nextRight;
        Vector3 pEnd = finalPos.transform.position;

        rInit = playerController.transform.rotation;

        // Rotates the direction toward the next right position by 30 degrees one way or the other
        // depending on goToBasketDir.
        Vector3 dir = Quaternion.Euler(0, playerController.goToBasketDir == 1 ? 30.0f : -30.0f, 0) * (pEnd - playerController.transform.position).normalized;
        rStart = Quaternion.LookRotation(dir.normalized);
    }

    override public void OnExitState()
    {
        base.OnExitState();
        TimeManagement.SetTimeScale(1.0f);      // Restore normal times
    }

    override public void OnUpdate()
    {
        base.OnUpdate();

        if (framesUntilStartAnim > 0)
        {
            framesUntilStartAnim--;
        }

        if (framesUntilStartAnim == 0)
        {
            framesUntilStartAnim = -1;

            // The trigger name depends on the hand bouncing before the feint; handBouncing then
            // becomes 1.
            if (playerController.handBouncing == -1)
            {
                playerController.animator.SetTrigger("anticipate_left_to_right");
            }
            else
            {
                playerController.animator.SetTrigger("anticipate_right_to_right");
            }

            playerController.handBouncing = 1;
        }

        AnimatorStateInfo asi = playerController.animator.GetCurrentAnimatorStateInfo(0);

        if (asi.IsTag("anticipateR"))
        {
            // Past 80 percent of the tagged animation, control passes to the go-to-basket state.
            if (asi.normalizedTime >= 0.80f)
            {
                playerController.ChangeState(EPlayerState.PS_TEAM_MODE_GOTO_BASKET);
            }

            if (playerController.isControlled)
            {
                // The countdown only advances while the feint animation is active; at zero or
                // below, time returns to normal scale.
                time -= TimeManagement.GetDT();

                if (time <= 0)
                {
                    TimeManagement.SetTimeScale(1.0f);
                }
            }

            // This runs for controlled players too, so on the first anticipateR frame the scale
            // chosen on entry, 0.1 or 1.0, is applied once more.
            if (!scaledUpdated)
            {
                scaledUpdated = true;
                TimeManagement.SetTimeScale(scale);
            }
        }
    }
}
