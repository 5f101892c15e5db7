/*
 * Holds a player who has the ball until the shot starts. On entry it draws a random AI delay, gets
 * the ball, sets the idle trigger and clears the input. It also sets a 5 s timeout and moves the
 * tutorial from step 7 back to 6. Each update keeps the rampage idle animation in step with the
 * rampage power. A controlled player shoots on input or when the timeout runs out. An uncontrolled
 * player without filled ghost data shoots when its delay runs out.
 */
using UnityEngine;

public class PlayerWaitingState : BasePlayerState
{
    private float timeWaitingIA;
    
    public PlayerWaitingState(PlayerStateController pc)
        : base(pc)
    {
    }

    public override void OnEnterState()
    {
        // The AI delay is drawn between 0.1 and 0.3 seconds.
        timeWaitingIA = Random.Range(0.1f, 0.3f);

        playerController.GetBall();
        //Manage Animation
        
        playerController.animator.SetBool("isRampage", playerController.powerController.Powers[(int)EPowerType.P_RAMPAGE].IsActive);
        playerController.ResetAllTriggers();
        playerController.animator.SetTrigger("waiting_to_shoot_idle");

        playerController.input.Reset();
        timeout = 5;

        if (God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE1 && God.instance.tutorial.step == 7) {
            God.instance.tutorial.step = 6;
            God.instance.tutorial.DoMagic();
        }
    }

    public override void OnExitState()
    {
    }    
    /// <summary>
    /// Seconds a controlled player may wait before the shot fires on its own.
    /// </summary>
    private float timeout;

    public override void OnUpdate()
    {
        if (Game.Instance != null && Game.Instance.isPaused)
        {
            return;
        }
        //Animation update
        playerController.animator.SetBool("isRampage", playerController.powerController.Powers[(int)EPowerType.P_RAMPAGE].IsActive);

        if (playerController.powerController.Powers[(int)EPowerType.P_RAMPAGE].IsActive)
        {
            // If the animator's rampage_idle state does not match the rampage power, the idle
            // trigger is fired again. This repeats every update until the animator changes state.
            if (!playerController.animator.GetCurrentAnimatorStateInfo(0).IsName("rampage_idle"))
            {
                playerController.animator.SetTrigger("waiting_to_shoot_idle");
            }
        }
        
        if (!playerController.powerController.Powers[(int)EPowerType.P_RAMPAGE].IsActive)
        {
            if (playerController.animator.GetCurrentAnimatorStateInfo(0).IsName("rampage_idle"))
            {
                playerController.animator.SetTrigger("waiting_to_shoot_idle");
            }
        }


        if (playerController.isControlled)
        {
            //control time out
            if (playerController.input.DetectInput(playerController) || timeout <= 0)
            {
                playerController.ChangeState(EPlayerState.PS_SHOOTING);
            }
            timeout -= Time.deltaTime;
        }
        else
        {
            // An uncontrolled player with filled ghost data never starts a shot from this method.
            if (!playerController.ghost.isFilled)
            {
                timeWaitingIA -= TimeManagement.GetDT();
                if (timeWaitingIA <= 0)
                {
                    playerController.ChangeState(EPlayerState.PS_SHOOTING);
                }
            }
        }
    }
}
