/*
 * Plays a shot fake. It sets the animator's shot value to 3 beyond 5.6 m of horizontal distance
 * from the basket and to 2 otherwise, faces the player flat toward the basket, and stops the
 * bounce flag. Once the faint-tagged animation reaches 98 percent, the player returns to idle with
 * the ball.
 */
using UnityEngine;

public class PlayerFaintState : BasePlayerState
{
    private float time;
    private AudioClip audio_faint;

    public PlayerFaintState(PlayerStateController pc) : base(pc) { audio_faint = (AudioClip)Resources.Load("Audios/finte de tiro"); }

    override public void OnEnterState()
    {
        AudioSource.PlayClipAtPoint(audio_faint, playerController.transform.position);

        float dist = Vector2.Distance(new Vector2(playerController.transform.position.x, playerController.transform.position.z),
                                      new Vector2(Game.Instance.canasta.transform.position.x, Game.Instance.canasta.transform.position.z));
        int shotPoints;
        // The distance ignores height; 6 m out gives 3 points and 5 m gives 2.
        if (dist > 5.6f)
        {
            shotPoints = 3;
        }
        else
        {
            shotPoints = 2;
        }

        playerController.animator.SetInteger("shotPoints", shotPoints);
        playerController.ResetAllTriggers();
        playerController.animator.SetTrigger("faint_shot");

        Vector3 dirPlayerToCanasta = Game.Instance.canasta.transform.position - playerController.transform.position;
        // Zeroing y keeps the turn to yaw only.
        dirPlayerToCanasta.y = 0;
        Quaternion finalRot = Quaternion.LookRotation(dirPlayerToCanasta.normalized);
        playerController.transform.rotation = finalRot;
        playerController.playerIsBouncing = false;
    }

    override public void OnUpdate()
    {
        base.OnUpdate();

        if (playerController.animator.GetCurrentAnimatorStateInfo(0).IsTag("faint"))
        {
            // Returning at 98 percent leaves the state just before the clip ends.
            if (playerController.animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.98f)
            {
                playerController.ChangeState(EPlayerState.PS_TEAM_MODE_IDLE_BALL);
                return;
            }
        }
    }

}
