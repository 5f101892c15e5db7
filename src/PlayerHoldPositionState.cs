/*
 * Freezes a defender in a standstill pose while the attacker it marks drives. For an AI defender,
 * entry slows time according to the attacker's velocity against its own defense; OnUpdate restores
 * normal time after 0.3 seconds or once the attacker stops going to the basket. Once the attacker
 * is judged past, reactionTime must run out before the switch to PS_COVERING, and OnExitState
 * restores the time scale again.
 */
using UnityEngine;

public class PlayerHoldPositionState : BasePlayerState
{
    private float slowMotionTime;
    private float reactionTime;

    public PlayerHoldPositionState(PlayerStateController pc) : base(pc)
    {
    }

    public override void OnEnterState()
    {
        playerController.ResetAllTriggers();
        playerController.animator.SetTrigger("standstill");
        playerController.animator.SetFloat("defense_speed", 0);

        if (!playerController.isControlled)
        {
            PlayerStateController ps = playerController.playerDefending;
            if (ps == null)
            {
                TimeManagement.SetTimeScale(1);
            }
            else
            {
                // Linear map with b = 0.06 + 0.37 = 0.43: difference 0 gives scale 0.43 and
                // difference 50 gives 0.245. The clamps of 0.8 at -100 and 0.06 at 100 match the
                // line's own values there.
                int difference = ps.skills.velocity - playerController.skills.defense;
                float m = -0.0037f;
                float b = 0.06f - m * 100f;

                float value;
                if (difference <= -100)
                {
                    value = 0.8f;
                }
                else if (difference >= 100)
                {
                    value = 0.06f;
                }
                else
                {
                    value = m * difference + b;
                }

                TimeManagement.SetTimeScale(value);
            }
        }
        else
        {
            TimeManagement.SetTimeScale(1);
        }

        slowMotionTime = 0.3f;

        if (playerController.isControlled)
        {
            // Controlled defenders react in 0.2 s at velocity 100 and up to 1 s at velocity 0. AI
            // defenders below difficulty 20 wait 1 s. From 20 to 49 they wait between about 0.40
            // and 0.52 s (difficulty 20 gives Lerp(0.2, 0.6, 0.8) = 0.52). From 50 up they wait at
            // most 0.1 s.
            reactionTime = Mathf.Lerp(0.2f, 1, (100f - playerController.skills.velocity) / 100);
        }
        else
        {
            if (playerController.difficultyIA < 20)
                reactionTime = 1;
            else if (playerController.difficultyIA < 50)
                reactionTime = Mathf.Lerp(0.2f, 0.6f, (100f - playerController.difficultyIA) / 100);
            else
                reactionTime = Mathf.Lerp(0, 0.2f, (100f - playerController.difficultyIA) / 100);
        }
    }

    public override void OnExitState()
    {
        TimeManagement.SetTimeScale(1);
    }

    public override void OnUpdate()
    {
        base.OnUpdate();

        // With no attacker there is nobody to hold.
        if (playerController.playerDefending == null)
        {
            return;
        }

        slowMotionTime -= Time.deltaTime;
        if (slowMotionTime <= 0 || playerController.playerDefending.currentStateEnum != EPlayerState.PS_TEAM_MODE_GOTO_BASKET)
        {
            TimeManagement.SetTimeScale(1);
        }

        Vector3 dirDefender = Game.Instance.canasta.transform.position - playerController.transform.position;
        dirDefender.y = 0;

        Vector3 dirAttacker = Game.Instance.canasta.transform.position - playerController.playerDefending.transform.position;
        dirAttacker.y = 0;

        // Beaten when the defender is no nearer the basket, the gap is 2.5 units or more, the
        // attacker shoots, or the two basket directions differ by 15 degrees or more; reactionTime
        // must then run out.
        if (GetDistanceToBasket() >= playerController.playerDefending.CurrentState.GetDistanceToBasket() ||
            playerController.playerDefending.CurrentState.GetDistanceFromDefender() >= 2.5f ||
            playerController.playerDefending.currentStateEnum == EPlayerState.PS_SHOOTING ||
            Vector3.Angle(dirDefender, dirAttacker) >= 15
            )
        {
            // The countdown pauses, rather than resets, on frames where the beaten condition does
            // not hold.
            reactionTime -= Time.deltaTime;
            if (reactionTime <= 0)
            {
                playerController.ChangeState(EPlayerState.PS_COVERING);
            }
        }
    }
}
