/*
 * Puts a defender into the defense_move animation at zero speed and flags a cover-jump reset. Each
 * frame, it replays that clip whenever animator layer 0 is in any other state.
 */
using UnityEngine;

public class PlayerStartDefenseState : BasePlayerState
{
	private Vector3 destinyPos;
	private Quaternion rFinal;
	private Quaternion rStart;
	private Vector3 dirMove;
	private float lerp;
	public int state;

	public PlayerStartDefenseState(PlayerStateController pc) : base(pc)
	{
	}

	public override void OnEnterState()
	{
		base.OnEnterState();

		playerController.ResetAllTriggers();

		playerController.animator.SetFloat("defense_speed", 0);
		playerController.animator.Play("defense_move");
		playerController.shouldResetCoverJump = true;
	}

	public override void OnUpdate()
	{
		base.OnUpdate();

		if (!playerController.animator.GetCurrentAnimatorStateInfo(0).IsName("defense_move"))
		{
			playerController.animator.Play("defense_move");
		}
	}
}
