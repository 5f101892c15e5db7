/*
 * Holds a ball carrier who has stopped dribbling and is waiting to shoot. Entry shows the idle
 * pose, either instantly or through a trigger. Each frame a controlled player may shoot, dunk or
 * faint, while an AI player defers to the attack logic of its AI controller. Unlike the bouncing
 * idle state, swipes here start no side drives.
 */
using UnityEngine;

public class PlayerIdleBallState : BasePlayerState
{
    private float delayActions;
    private float lastAction;
    private float delayIdleBallStart;

    public PlayerIdleBallState(PlayerStateController pc) : base(pc)
    {
    }

    public override void OnEnterState()
    {
        playerController.ResetAllTriggers();
        // instantTransition is a one-shot flag: it plays idle2 from the start on layer 0 and is
        // cleared, so the next entry uses the trigger.
        if (playerController.instantTransition)
        {
            playerController.animator.Play("idle2", 0, 0);
            playerController.instantTransition = false;
        }
        else
        {
            playerController.animator.SetTrigger("waiting_to_shoot_idle");
        }

        if (playerController.isControlled)
        {
            delayActions = 0.1f;
        }
        else
        {
            // The AI delay runs from 0.05 s at difficulty 100 to 0.3 s at 0, for example 0.175 s
            // at 50.
            delayActions = Mathf.Lerp(0.05f, 0.3f, (100f - playerController.difficultyIA) / 100);
        }

        delayIdleBallStart = 0;

        lastAction = Time.time + delayIdleBallStart;

        // Marks the ball as not bouncing, unlike the dribbling states, which set this true.
        playerController.playerIsBouncing = false;
    }

    public override void OnExitState()
    {

    }

    public override void OnUpdate()
    {
        if (playerController.isControlled)
        {
            if (God.instance.tutorial.status != Tutorial.ETutorialState.T_FASE6_BOSS || God.instance.tutorial.step == 48)
            {
                UpdateControlled();
            }
        }
        else
        {
            if (God.instance.tutorial.status != Tutorial.ETutorialState.T_FASE6_BOSS || God.instance.tutorial.step == 48)
            {
                UpdateIA();
            }
        }
    }

    private void UpdateControlled()
    {
        if (playerController.input.DetectInput(playerController))
        {
            // Uses the same dunk rule as the dribbling states: under 3 floor units from the
            // canasta with no defender in front.
            float distToBasket = Vector3.Distance(playerController.transform.position, new Vector3(Game.Instance.canasta.position.x, 0, Game.Instance.canasta.position.z));

            if (!IsDefenderInFront() && distToBasket < 3f)
            {
                playerController.ChangeState(EPlayerState.PS_TEAM_DUNK);
            }
            else
            {
                playerController.ChangeState(EPlayerState.PS_SHOOTING);
            }
            return;
        }
        switch (playerController.inputManager.DetectSwipe())
        {
            case InputManager.INPUT.SWIPE_DOWN:
                return;
            case InputManager.INPUT.TAP:
                playerController.ChangeState(EPlayerState.PS_TEAM_FAINT);
                return;
        }
    }

    private void UpdateIA()
    {
        playerController.iaController.iaAttackAction();
    }
    private void AI_Faint()
    {
        playerController.ChangeState(EPlayerState.PS_TEAM_FAINT);
    }
    private void AI_Shoot()
    {
        playerController.ChangeState(EPlayerState.PS_SHOOTING);
    }
    private void AI_AttackToBasket()
    {
        // With int bounds, Random.Range excludes the upper bound, so 0 and 1 give each side an
        // even chance.
        if (Random.Range(0, 2) == 0)
        {
            playerController.goToBasketDir = 1;
            playerController.ChangeState(EPlayerState.PS_TEAM_ANTICIPATE_RIGHT);
        }
        else
        {
            playerController.goToBasketDir = -1;
            playerController.ChangeState(EPlayerState.PS_TEAM_ANTICIPATE_LEFT);
        }
    }
}
