using UnityEngine;

/// <summary>
/// Intro cutscene of one player (put it on that player's object): the player walks to his start
/// spot while the intro camera plays, then the game camera takes over and the callback starts the
/// match. Cancelling drops the callback, so a skipped intro never starts the match twice.
/// </summary>
public class CutSceneMaker : MonoBehaviour
{
	public delegate void OnFinished();

	/// <summary>Seconds of game time the intro lasts.</summary>
	public float duration = 3f;

	private OnFinished callback;
	private bool running;
	private float elapsed;
	private Vector3 startPos;
	private Vector3 finalPos;

	public void MakeCutsceneIntro(OnFinished onFinished, Vector3 finalPosition)
	{
		Begin(onFinished, finalPosition);
	}

	/// <summary>
	/// Versus intro: both players stay on their spots while the versus camera plays.
	/// </summary>
	public void MakeVsCutsceneIntro(OnFinished onFinished)
	{
		Begin(onFinished, transform.position);
	}

	public void Make3PCutsceneIntro(OnFinished onFinished, Vector3 finalPosition)
	{
		Begin(onFinished, finalPosition);
	}

	public void CancelCutscene()
	{
		running = false;
		callback = null;
	}

	void Begin(OnFinished onFinished, Vector3 finalPosition)
	{
		callback = onFinished;
		startPos = transform.position;
		finalPos = finalPosition;
		elapsed = 0f;
		running = true;
		Face(finalPos - startPos);
		PlayerStateController player = GetComponent<PlayerStateController>();
		if (player != null && player.animator != null && (finalPos - startPos).sqrMagnitude > 0.0001f)
		{
			player.ResetAllTriggers();
			player.animator.SetTrigger("walk");
		}
	}

	void Update()
	{
		if (!running || Game.Instance.isPaused)
			return;
		elapsed += Time.deltaTime;
		transform.position = Vector3.Lerp(startPos, finalPos, elapsed / duration);
		if (elapsed < duration)
			return;

		running = false;
		Face(Game.Instance.canasta.position - transform.position);
		// The intro camera hands over to the game camera now, unless its clip already did.
		CameraStateController cam = Game.Instance.cameraController;
		if (cam.currentStateEnum == ECameraState.CS_INTRO_SINGLEPLAYER || cam.currentStateEnum == ECameraState.CS_3P_INTRO)
			cam.ChangeState(ECameraState.CS_GAME_SINGLEPLAYER);
		OnFinished cb = callback;
		callback = null;
		if (cb != null)
			cb();
	}

	void Face(Vector3 dir)
	{
		dir.y = 0;
		if (dir.sqrMagnitude > 0.0001f)
			transform.rotation = Quaternion.LookRotation(dir.normalized);
	}
}
