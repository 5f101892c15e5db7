/*
 * Runs the attacker's feint to the left. On entry it chooses a time scale, tells the defender to
 * restart its cover, and aims a direction 30 degrees off the path to the next left position. Each
 * update fires the feint animation after a short delay. Once that animation is mostly played, the
 * player moves on to the go-to-basket state. A controlled player who had handBouncing at 1 gets a
 * brief 0.1 slow-motion window, while a computer player gets a scale derived from the defender's
 * skills, applied when the animation starts. Leaving the state restores normal time.
 */
using UnityEngine;

public class PlayerAnticipateLeft : BasePlayerState
{
    /// <summary>
    /// Countdown for the controlled slow-motion window, set to 0.25 on entry only when handBouncing
    /// is 1 and the player is controlled.
    /// </summary>
    public float time;

    Quaternion rStart, rInit;
    float lerp, originalTime, scale;
    bool scaledUpdated;
    /// <summary>
    /// Counts OnUpdate calls left before the animator trigger fires; -1 marks that it has already
    /// fired.
    /// </summary>
    int framesUntilStartAnim;

    public PlayerAnticipateLeft(PlayerStateController p) : base(p) { }

    override public void OnEnterState()
    {
        base.OnEnterState();
        scale = 1.0f;

        if (playerController.handBouncing == 1 && playerController.isControlled)
        {
            scale = 0.1f;
            time = 0.25f;
            TimeManagement.SetTimeScale(scale);
        }

        scaledUpdated = false;
        // Starting at 3, the trigger fires on the third OnUpdate: 3 to 2, 2 to 1, then 1 to 0.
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

                // Balance correction
                float lerpStart = -0.0042499998f;
                // With lerpStart about -0.00425, lerpEnd is 0.525, so the line gives 0.95 at a
                // ratio of -100, 0.1 at 100 and 0.525 at 0, matching the clamped ends.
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

        PositionData finalPos = playerController.currentPos.nextLeft;
        Vector3 pEnd = finalPos.transform.position;
        rInit = playerController.transform.rotation;
        // Yaws the unit direction toward the next left position by +30 degrees when goToBasketDir
        // is 1 and by -30 degrees otherwise.
        Vector3 dir = Quaternion.Euler(0, playerController.goToBasketDir == 1 ? 30.0f : -30.0f, 0) * (pEnd - playerController.transform.position).normalized;

        rStart = Quaternion.LookRotation(dir.normalized);
    }

    override public void OnExitState()
    {
        base.OnExitState();
        TimeManagement.SetTimeScale(1.0f);  // Restore normal times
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

            // The trigger name depends on the hand bouncing before the feint; handBouncing is then
            // set to -1 so a following feint sees the new side.
            if (playerController.handBouncing == -1)
            {
                playerController.animator.SetTrigger("anticipate_left_to_left");
            }
            else
            {
                playerController.animator.SetTrigger("anticipate_right_to_left");
            }

            playerController.handBouncing = -1;
        }

        AnimatorStateInfo asi = playerController.animator.GetCurrentAnimatorStateInfo(0);

        if (asi.IsTag("anticipateL"))
        {
            // Past 80 percent of the anticipateL-tagged animation, the player switches to going to
            // the basket.
            if (asi.normalizedTime >= 0.80f)
            {
                playerController.ChangeState(EPlayerState.PS_TEAM_MODE_GOTO_BASKET);
            }

            if (playerController.isControlled)
            {
                // The countdown only runs while the feint animation is active, and when it expires
                // normal time returns.
                time -= TimeManagement.GetDT();

                if (time <= 0)
                {
                    TimeManagement.SetTimeScale(1.0f);
                }
            }
            else if (!scaledUpdated)
            {
                // The computer's skill-based scale is applied once, on the first frame the feint
                // animation is active, rather than on entry.
                scaledUpdated = true;
                TimeManagement.SetTimeScale(scale);
            }
        }
    }

}
