using UnityEngine;

/// <summary>
/// Three point contest: standing at a rack. After a short pause the player takes the next ball
/// (PlayerWaitingState grabs it from the rack); an empty rack sends him on to the next one.
/// </summary>
public class Player3PWaitGrabBallState : BasePlayerState
{
    private float time;

    public Player3PWaitGrabBallState(PlayerStateController pc) : base(pc) { }

    public override void OnEnterState()
    {
        playerController.ResetAllTriggers();
        playerController.animator.SetTrigger("idle_noball");
        time = 0.3f;
    }

    public override void OnUpdate()
    {
        if (Game.Instance.isPaused)
        {
            return;
        }
        time -= TimeManagement.GetDT();
        if (time > 0)
        {
            return;
        }

        BallCart cart = playerController.CurrentCart;
        if (cart != null && !cart.isEmpty())
        {
            playerController.ChangeState(EPlayerState.PS_WAITING_TO_SHOOT);
            playerController.Set3PCam();
        }
        else if (playerController.IsAnyCartWithBalls())
        {
            playerController.GoTo(playerController.GetNewCourtPosition(), false, false, true, Game.Instance.canasta.position);
        }
    }
}
