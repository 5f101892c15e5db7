/*
 * Runs a player toward the loose ball. While nobody holds it and no score has happened, the player
 * turns toward the ball's ground position and only advances once roughly facing it. It reaches the
 * ball either by arriving under it while the ball is low enough or by touching it. Either way the
 * player goes idle and the team's states are reset. When someone gains the ball or a score
 * happens, only the animation changes.
 */
using UnityEngine;

public class PlayerFightForBallState : BasePlayerState
{
    Vector3 destinyPos;
    Quaternion rFinal;
    Vector3 dirMove;
    /// <summary>
    /// Movement is active only in state 2, set on entry; reaching the ball or exiting sets it to 0.
    /// </summary>
    int state = 0;

    public PlayerFightForBallState(PlayerStateController pc) : base(pc) { }

    override public void OnEnterState()
    {
        state = 2;
        playerController.ResetAllTriggers();
        playerController.animator.SetTrigger("run");
    }

    override public void OnExitState()
    {
        state = 0;
    }

    override public void OnUpdate()
    {
        base.OnUpdate();

        if (Game.Instance.ball.player != null || Game.Instance.possessionScored)
        {
            // Waiting until the animator is outside idle and not blending avoids setting the
            // trigger again on every frame.
            if (!playerController.animator.GetCurrentAnimatorStateInfo(0).IsName("idle") && !playerController.animator.IsInTransition(0))
            {
                playerController.ResetAllTriggers();

                // The defender of the last shooter plays loose2; everyone else plays idle_noball.
                if (Game.Instance.GetDefenderFromAttacker(Game.Instance.ball.playerShot) == playerController)
                {
                    playerController.animator.SetTrigger("loose2");
                }
                else
                {
                    playerController.animator.SetTrigger("idle_noball");
                }
            }
            return;
        }

        // Retriggers the run animation whenever it is not playing and no blend is under way.
        if (!playerController.animator.GetCurrentAnimatorStateInfo(0).IsName("run1") && !playerController.animator.IsInTransition(0))
        {
            playerController.ResetAllTriggers();
            playerController.animator.SetTrigger("run");
        }

        destinyPos = GetDestiny();
        rFinal = GetDirection();

        if (state == 2)
        {
            // Turns at a rate of 5 times the frame time, using TimeManagement.GetDT.
            playerController.transform.rotation = Quaternion.Slerp(playerController.transform.rotation, rFinal, TimeManagement.GetDT() * 5);

            // Advances only once the facing is within 20 degrees of the flat direction to the
            // ball, so the player turns before running.
            if (Vector3.Angle(playerController.transform.forward, dirMove) < 20)
            {
                Vector3 move = playerController.transform.forward * playerController.MoveSpeed * TimeManagement.GetDT();
                float distanceToMove = move.magnitude;
                float distanceToDestination = Vector2.Distance(new Vector2(playerController.transform.position.x, playerController.transform.position.z),
                                                            new Vector2(destinyPos.x, destinyPos.z));

                if (distanceToDestination <= distanceToMove)
               {
                   // The player only claims the ball when it is at most 2 m above the player's
                   // position; a higher ball leaves the player waiting underneath.
                   if( Game.Instance.ball.transform.position.y <= playerController.transform.position.y + 2.0f  ){

                        playerController.transform.position = destinyPos;
                        Vector3 finalDir = Game.Instance.canasta.position - playerController.transform.position;
                        finalDir.y = 0;
                        rFinal = Quaternion.LookRotation(finalDir.normalized);
                        state = 0;

                        // After a score the player stays put instead of resetting the team.
                        if (!Game.Instance.possessionScored)
                        {
                            playerController.ChangeState(EPlayerState.PS_IDLE_NO_BALL);
                            playerController.ResetStateTeam(playerController.team);
                        }
                  }
                }
                else
                {
                    playerController.transform.position += move;
                }
            }
        }
    }

    Quaternion GetDirection()
    {
        Vector3 dir = destinyPos - playerController.transform.position;
        dir.y = 0;

        // GetDirection also refreshes dirMove, which the facing check above uses, so it has to run
        // after GetDestiny.
        dirMove = dir.normalized;

        return Quaternion.LookRotation(dir.normalized);
    }

    Vector3 GetDestiny()
    {
        // Keeps the player's own height and takes only the ball's x and z.
        Vector3 pos = playerController.transform.position;

        pos.x = Game.Instance.ball.transform.position.x;

        pos.z = Game.Instance.ball.transform.position.z;

        return pos;
    }

    public override void Oncollision(Collision c)
    {
        base.Oncollision(c);

        // Touching the ball ends the chase as arriving under it does, unless a score has happened.
        if (c.collider.tag == "BALL" && playerController.currentStateEnum == EPlayerState.PS_TEAM_MODE_FIGHT_FOR_BALL && !Game.Instance.possessionScored)
        {
            playerController.ChangeState(EPlayerState.PS_IDLE_NO_BALL);
            playerController.ResetStateTeam(playerController.team);
        }
    }
}
