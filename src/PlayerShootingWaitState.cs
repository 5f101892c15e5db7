/*
 * Pauses briefly after a shot, then picks where the player goes next. The pause is 0.5 s, or 0.05
 * s with rampage active, counted down with TimeManagement.GetDT. The roulette mode goes to idle
 * without a ball, and rampage goes straight back to waiting to shoot. A free throw either starts
 * the wait at the throw spot or requests a move. Otherwise the player is sent to a new court
 * position facing the basket.
 */
using UnityEngine;

public class PlayerShootingWaitState : BasePlayerState
{
    /// <summary>
    /// Seconds left before the next state is chosen; set in OnEnterState.
    /// </summary>
    private float remaining;

    public PlayerShootingWaitState(PlayerStateController pc)
        : base(pc)
    {

    }

    public override void OnEnterState()
    {
        if (playerController.powerController.Powers[(int)EPowerType.P_RAMPAGE].IsActive)
            remaining = 0.05f;
        else
            remaining = 0.5f;
    }

    public override void OnExitState()
    {
    }

    public override void OnUpdate()
    {
        // The test is strictly below zero, so a value of exactly 0 waits one more update.
        if (remaining < 0)
        {
            if (Game.Instance.gameType == Game.GAME_TYPE.RULETA)
            {
                playerController.ChangeState(EPlayerState.PS_IDLE_NO_BALL);
            }
            else if (!playerController.powerController.Powers[(int)EPowerType.P_RAMPAGE].IsActive)
            {
                if (playerController.powerController.Powers[(int)EPowerType.P_FREE_THROW].IsActive)
                {
                    Vector3 ptThrow;
                    // Resulting throw spot: team 1 gets the centre spot when Team2 is empty or its
                    // first entry is null, and freeThrowPosition1 otherwise. Every other team gets
                    // freeThrowPosition2.
                    if (playerController.team == 1)
                    {
                        if (Game.Instance.Team2.Length == 0 || Game.Instance.Team2[0] == null)
                        {
                            ptThrow = Game.Instance.freeThrowPositionCenter.position;
                        }
                        else
                        {
                            if (playerController.team == 1)
                            {
                                ptThrow = Game.Instance.freeThrowPosition1.position;
                            }
                            else
                            {
                                ptThrow = Game.Instance.freeThrowPosition2.position;
                            }
                        }
                    }
                    else
                    {
                        if (playerController.team == 1)
                        {
                            ptThrow = Game.Instance.freeThrowPosition1.position;
                        }
                        else
                        {
                            ptThrow = Game.Instance.freeThrowPosition2.position;
                        }
                    }                    
                    
                    // Within 0.05 units of the throw spot, the player starts waiting to shoot.
                    if (Vector3.Distance(playerController.transform.position, ptThrow) < 0.05f)
                    {
                        playerController.ChangeState(EPlayerState.PS_WAITING_TO_SHOOT);
                    }
                    else
                    {
                        if (!playerController.ghost.isFilled || playerController.isControlled)
                        {
                            // Only a player under control, or one whose ghost data is not filled,
                            // requests the move. The target is GetNewCourtPosition, not the throw
                            // spot.
                            playerController.GoTo(playerController.GetNewCourtPosition(), false, false, true, Game.Instance.canasta.position);
                        }
                    }
                    
                }
                else
                {
                    playerController.GoTo(playerController.GetNewCourtPosition(), false, false, true, Game.Instance.canasta.position);
                }
            }
            else
            {
                // With rampage active, the player shoots again at once and skips moving.
                playerController.ChangeState(EPlayerState.PS_WAITING_TO_SHOOT);
            }
        }
        else
        {
            remaining -= TimeManagement.GetDT();
        }
    }
}
