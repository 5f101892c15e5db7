/*
 * Keeps a ball carrier dribbling in place and turns input or AI into the next action: a shot or
 * dunk, a left or right drive through the anticipate states, or a faint on tap. Entry resets the
 * move chain, starts the bounce animation for the bouncing hand and sets an action delay. A fresh
 * possession adds a further 0.5 seconds, and UpdateControlled ignores input until both delays have
 * passed.
 */
using UnityEngine;

public class PlayerIdleBallBouncingState : BasePlayerState
{
    private float delayActions;
    private float lastAction;
    private float delayIdleBallStart;

    public PlayerIdleBallBouncingState(PlayerStateController pc) : base(pc)
    {
    }

    public override void OnEnterState()
    {
        playerController.numberMoves = 0;
        playerController.ResetAllTriggers();
        playerController.animator.SetFloat("attack_speed", 0);
        if (playerController.handBouncing == 1)
        {
            playerController.animator.SetTrigger("run_bounce_right");
        }
        else
        {
            playerController.animator.SetTrigger("run_bounce_left");
        }

        if (playerController.isControlled)
        {
            delayActions = 0.1f;
        }
        else
        {
            // AI players wait from 0.1 s at difficulty 100 up to 0.4 s at difficulty 0; for
            // example, difficulty 50 gives 0.25 s.
            delayActions = Mathf.Lerp(0.1f, 0.4f, (100f - playerController.difficultyIA) / 100);
        }

        // A new possession clears buffered input and delays the first action. The flag is consumed
        // here, so a later entry starts without the extra delay.
        if (playerController.newPossession)
        {
            playerController.input.Reset();
            delayIdleBallStart = 0.5f;
        }
        else
        {
            delayIdleBallStart = 0;
        }
        playerController.newPossession = false;

        // Placed delayIdleBallStart in the future, so the first action is allowed after
        // delayIdleBallStart + delayActions. It is not moved afterwards, so later frames pass the
        // check at once.
        lastAction = Time.time + delayIdleBallStart;

        playerController.playerIsBouncing = true;
        playerController.playerBounced = true;

        // Entering this state at step 5 of T_FASE6_BOSS advances the tutorial.
        if (God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE6_BOSS && God.instance.tutorial.step == 5)
        {
            God.instance.tutorial.DoMagicStep();
        }
    }

    public override void OnExitState()
    {

    }

    public override void OnUpdate()
    {
        if (playerController.isControlled)
        {

            // During T_FASE6_BOSS, input and AI stay off until step 48 or later.
            if (God.instance.tutorial.status != Tutorial.ETutorialState.T_FASE6_BOSS || God.instance.tutorial.step >= 48)
            {
                UpdateControlled();
            }
        }
        else
        {
            if (God.instance.tutorial.status != Tutorial.ETutorialState.T_FASE6_BOSS || God.instance.tutorial.step >= 48)
            {
                UpdateIA();
            }
        }
    }

    private void UpdateControlled()
    {
        if (Time.time - lastAction >= delayActions)
        {
            if (CanShoot())
            {
                DETECTSHOOT();
                // A shot or dunk started leaves the swipes to the new state.
                if (playerController.CurrentState != this)
                {
                    return;
                }
            }
            // Each listed swipe case returns; SWIPE_DOWN is consumed with no action.
            switch (playerController.inputManager.DetectSwipe())
            {

                case InputManager.INPUT.SWIPE_LEFT:
                    if (CanLeft())
                    {
                        LEFT();
                    }
                    return;

                case InputManager.INPUT.SWIPE_RIGHT:
                    if (CanRight())
                    {
                        RIGHT();
                    }
                    return;
                case InputManager.INPUT.SWIPE_DOWN:
                    return;
                case InputManager.INPUT.TAP:
                    if (CanTap())
                    {
                        TAP();
                    }
                    return;
            }

        }
    }

    /// <summary>
    /// All four gates return true, so every detected input goes through.
    /// </summary>
    public bool CanShoot() { return true; }
    public bool CanTap() { return true; }
    public bool CanLeft() { return true; }
    public bool CanRight() { return true; }

    private void DETECTSHOOT()
    {
        if (playerController.input.DetectInput(playerController))
        {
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
    }
    private void TAP()
    {
        playerController.ChangeState(EPlayerState.PS_TEAM_FAINT);
    }
    

    private void LEFT()
    {
        // goToBasketDir is stored on the controller, where PlayerGoToBasketState reads it to pick
        // its side target and the sign of its turn.
        playerController.goToBasketDir = -1;
        playerController.ChangeState(EPlayerState.PS_TEAM_ANTICIPATE_LEFT);
    }

    private void RIGHT()
    {
        playerController.goToBasketDir = 1;
        playerController.ChangeState(EPlayerState.PS_TEAM_ANTICIPATE_RIGHT);
    }

    private void UpdateIA()
    {
        playerController.iaController.iaAttackAction();
    }
}
