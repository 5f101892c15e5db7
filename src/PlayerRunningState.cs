/*
 * Moves the player to the target position in phases kept in the state field: turn toward the
 * target, walk or run there while still turning, then turn to face playerController.lookAt. When
 * Instant is set, OnEnterState places and orients the player at once, and the first update
 * finishes. Finishing calls FinishedGoTo, which hands control to the controller's next state and
 * sets the phase back to 0, so later updates do nothing. Single-player games also record the move
 * as a ghost event.
 */
using UnityEngine;

public class PlayerRunningState : BasePlayerState
{

    /// <summary>
    /// Copy of DestinyPos taken on entry; the rest of the move uses this copy.
    /// </summary>
    Vector3 destinyPos;
    Quaternion rFinal;
    Vector3 dirMove;
    /// <summary>
    /// Phase: 0 means inactive, 1 is the first turn, 2 is moving and 3 is the final turn.
    /// </summary>
    int state = 0;
    public PlayerRunningState(PlayerStateController pc)
        : base(pc)
    {
    }

    public override void OnEnterState()
    {
        destinyPos = playerController.DestinyPos;

        playerController.input.Reset();
        if (playerController.Instant)
        {
            playerController.transform.position = playerController.DestinyPos;
            Vector3 dirLook = playerController.lookAt - playerController.transform.position;
            // Zeroing y keeps the rotation to a turn about the vertical axis.
            dirLook.y = 0;
            
            // Phase 1 makes the first OnUpdate take the Instant branch and finish.
            state = 1;
            rFinal = Quaternion.LookRotation(dirLook.normalized);
            playerController.transform.rotation = rFinal;

        }
        else
        {

            Vector3 dirLook = destinyPos - playerController.transform.position;
            dirLook.y = 0;
            // The direction is fixed on entry; phase 2 moves along it every frame without aiming
            // again.
            dirMove = dirLook.normalized;

            rFinal = Quaternion.LookRotation(dirLook.normalized);
            state = 1;
            playerController.ResetAllTriggers();
            if (playerController.goWalk )
            {
                playerController.animator.SetTrigger("walk");
            }
            else
            {
                playerController.animator.SetTrigger("run");
            }
        }

        if (Game.Instance.gameStateController.currentState is SinglePlayerGameState)
        {
            playerController.ghost.AddEvent(new GhostEventData(GhostEventData.EGhostEventType.E_MOVE, Game.Instance.gameTime,
                destinyPos, 0, EPowerType.P_BONUS_SCORE, -1));
        }
    }

    public override void OnExitState()
    {
        state = 0;
    }

    public override void OnUpdate()
    {
        bool fin = false;
        OnUpdate(ref fin);
    }

    public override void OnUpdate(ref bool finished)
    {
        if (Game.Instance.isPaused)
        {
            return;
        }
        float dt;
        if (playerController.powerController.Powers[(int)EPowerType.P_BULLETTIME].IsActive)
            dt = TimeManagement.GetDT();
        else
            dt = Time.deltaTime;

        // Clamping keeps each step at least 0.008 s, so a very short frame still moves the player
        // a little.
        dt = Mathf.Clamp(dt, 0.008f, 10f);

        if (playerController.input.DetectInput(playerController))
        {
        }

        // An instant move has already been placed in OnEnterState, so it ends on the first
        // unpaused update.
        if (playerController.Instant && state == 1)
        {
            finished = true;
            FinishedGoTo();
            return;
        }

        if (state == 1)
        {
            float Speed = playerController.RotationSpeed;
            if (playerController.powerController.Powers[(int)EPowerType.P_TELETRANSPORT].IsActive)
            {
                Speed = 150;
            }

            // Quaternion.Slerp clamps its factor to 1. With teleport speed 150 and a dt of 0.016,
            // the factor is 2.4, so the turn completes in one frame.
            playerController.transform.rotation = Quaternion.Slerp(playerController.transform.rotation, rFinal, dt * Speed);
            float angle = Quaternion.Angle(playerController.transform.rotation, rFinal);

            // Movement starts once the player is within 30 degrees of the target direction, and
            // turning goes on during phase 2.
            if (angle < 30)
            {
                state = 2;
            }

        }
        else if (state == 2)
        {
            playerController.transform.rotation = Quaternion.Slerp(playerController.transform.rotation, rFinal, playerController.RotationSpeed * dt);
            float speed = playerController.goWalk ? playerController.walkSpeed : playerController.MoveSpeed;

            if (playerController.powerController.Powers[(int)EPowerType.P_TELETRANSPORT].IsActive)
            {
                speed = 20;
                playerController.SetOneGhostModel(0.2f);
            }

            // Step length for this frame. For example, a speed of 5 with a dt of 0.02 gives a step
            // of 0.1 units.
            Vector3 move = dirMove.normalized * speed * dt;
            float mod = move.magnitude;
            Vector2 posPlayer = new Vector2(playerController.transform.position.x, playerController.transform.position.z);
            Vector2 posDestiny = new Vector2(destinyPos.x, destinyPos.z);
            // Only the horizontal distance counts; the y values are ignored.
            float distance = Vector2.Distance(posPlayer, posDestiny);

            //Comprobar si llegamos
            if (distance <= mod)
            {
                // If the remaining distance is no more than one step, the player snaps to the
                // target instead of overshooting. For example, 0.07 left with a 0.1 step snaps.
                // The final turn then aims at lookAt.
                playerController.transform.position = destinyPos;
                Vector3 dirLook = playerController.lookAt - playerController.transform.position;
                dirLook.y = 0;
                rFinal = Quaternion.LookRotation(dirLook.normalized);
                state = 3;
            }
            else
            {
                playerController.transform.position += move;
            }
        }

        else if (state == 3)
        {
            // The final turn uses double the rotation speed, and it ends within 10 degrees instead
            // of 30.
            float Speed = playerController.RotationSpeed * 2;
            if (playerController.powerController.Powers[(int)EPowerType.P_TELETRANSPORT].IsActive)
            {
                Speed = 150;
            }

            playerController.transform.rotation = Quaternion.Slerp(playerController.transform.rotation, rFinal, Speed * dt);
            float angle = Quaternion.Angle(playerController.transform.rotation, rFinal);

            if (angle < 10)
            {
                finished = true;
                FinishedGoTo();
            }
        }
    }

    /// <summary>
    /// In three point mode this always goes to the grab-ball wait, whatever goShoot is. Outside it,
    /// a player without goShoot gets no state change and simply stays here at phase 0.
    /// </summary>
    void FinishedGoTo()
    {
        if (playerController.goShoot && Game.Instance.gameType != Game.GAME_TYPE.THREE_POINT)
            playerController.ChangeState(EPlayerState.PS_WAITING_TO_SHOOT);
        else if (Game.Instance.gameType == Game.GAME_TYPE.THREE_POINT)
            playerController.ChangeState(EPlayerState.PS_3P_WAIT_GRAB_BALL);

        state = 0;
    }
}
