/*
 * Sets up a shot on entry and reports when the shoot animation is nearly done. OnEnterState
 * settles the ball's point value and the shot counters, records a shoot ghost event and sets the
 * animator's shotPoints and "shoot" trigger. It also moves the tutorial forward. OnUpdate keeps
 * the rampage flag in the animator current and sets finished at 90% of a SHOOT-tagged animation.
 * This class never changes the player's state itself.
 */
using UnityEngine;

public class PlayerShootingState : BasePlayerState
{
    public PlayerShootingState(PlayerStateController pc)
        : base(pc)
    {

    }

    public override void OnEnterState()
    {
        if (God.instance.tutorial.isMission) {
            God.instance.tutorial.isMission = false;
            God.instance.tutorial.DoMagic();
        }

        // A player who is not under control, whose ghost data is filled and who holds no ball gets
        // one before the shot is set up.
        if (!playerController.isControlled && playerController.ghost.isFilled && playerController.CurrentBall == null)
        {
            playerController.GetBall();
        }
        //Rampage
        
        playerController.animator.SetBool("isRampage", playerController.powerController.Powers[(int)EPowerType.P_RAMPAGE].IsActive);
        // calculateSpeed runs only for players not under control, before input.Points is read
        // below.
        if (!playerController.isControlled)
        {
            playerController.input.calculateSpeed(playerController);
        }        

        if (playerController.CurrentBall != null)
        {
            // The input's points are the default; the mode rules below may override them.
            playerController.CurrentBall.points = playerController.input.Points;
            if (Game.Instance.gameType == Game.GAME_TYPE.THREE_POINT)
            {
                

                // In three point mode, a ball whose name contains "Stripped" is worth 2 and any
                // other ball 1. Every shot here adds to shots3.
                if (playerController.CurrentBall.gameObject.name.Contains("Stripped"))
                {
                    playerController.CurrentBall.points = 2;
                }
                else
                {
                    playerController.CurrentBall.points = 1;
                }

                playerController.shots3 += 1;
            }
            else
            {
                // Standing in the zone forces 2 points. Only values 2 and 3 are counted, so a ball
                // with any other value adds to neither counter.
                if (playerController.inZone)
                {
                    playerController.CurrentBall.points = 2;
                }                

                if (playerController.CurrentBall.points == 2)
                {
                    playerController.shots2 ++;
                }
                else if (playerController.CurrentBall.points == 3)
                {
                    playerController.shots3 += 1;
                }
            }

            //Ghost
            if (playerController.ghost != null)
            {
                GhostData gd = playerController.ghost;
                int shotId = playerController.CurrentBall.shotId;
                // The shoot event stores the ball's shotId and a zero vector, where the move event
                // stores a position.
                gd.AddEvent(new GhostEventData(GhostEventData.EGhostEventType.E_SHOOT, Game.Instance.gameTime,
                new Vector3(), 0, EPowerType.P_BONUS_SCORE, shotId));
            }
        }
        
        // In the three point mode the animation always uses the 3 point shot; elsewhere it uses
        // the ball's points, when there is a ball.
        if (Game.Instance.gameType == Game.GAME_TYPE.THREE_POINT)
            playerController.animator.SetInteger("shotPoints", 3);
        else if (playerController.CurrentBall != null)
            playerController.animator.SetInteger("shotPoints", playerController.CurrentBall.points);     
        
        playerController.ResetAllTriggers();
        playerController.animator.SetTrigger("shoot");

        // Step 6 becomes 7 here, and PlayerWaitingState turns 7 back into 6 on entry, so the
        // tutorial step alternates between the two states.
        if (God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE1 && God.instance.tutorial.step == 6) {
            God.instance.tutorial.step = 7;
            God.instance.tutorial.DoMagic();
        }
    }

    public override void OnExitState()
    {    
    }

    public override void OnUpdate(ref bool finished)
    {
        playerController.animator.SetBool("isRampage", playerController.powerController.Powers[(int)EPowerType.P_RAMPAGE].IsActive);
        // Both conditions are needed: the layer 0 state must carry the SHOOT tag and must have
        // played at least 90% of its length.
        if (playerController.animator.GetCurrentAnimatorStateInfo(0).IsTag("SHOOT"))
        {
            if (playerController.animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.9)
            {                
                finished = true;
            }
        }

    }

    /// <summary>
    /// Runs the same check but drops the finished flag.
    /// </summary>
    public override void OnUpdate()
    {
        bool finished = false;
        OnUpdate(ref finished);
    }
}
