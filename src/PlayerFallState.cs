/*
 * Knocks a player down for a random time, drops the ball if held, and then returns to the state it
 * came from.
 */
using UnityEngine;

public class PlayerFallState : BasePlayerState
{
    float time;
    private AudioClip audio_fall;

    public PlayerFallState(PlayerStateController pc) : base(pc) { audio_fall = (AudioClip)Resources.Load("Audios/defensa cau al terra"); }

    override public void OnEnterState()
    {
        AudioSource.PlayClipAtPoint(audio_fall, playerController.transform.position);

        // Reset status values
        playerController.ResetAllTriggers();

        // Go to fall animation
        playerController.animator.SetTrigger("fall");

        // Set speed animation to 0
        playerController.animator.SetFloat("defense_speed", 0.0f);

        // Set time to recover
        time = 1.0f + Random.Range(-0.2f, 1.5f);

        // Drop ball if has it
        if (playerController.hasBall)
        {
            playerController.DropBall();
        }
    }

    override public void OnExitState()
    {
    }

    override public void OnUpdate()
    {
        base.OnUpdate();
        
        time -= Time.deltaTime;
        
        if(time <= 0)
        {
            // The player returns to the state held before falling.
            playerController.ChangeState(playerController.previousStateEnum);
        }
    }
}
