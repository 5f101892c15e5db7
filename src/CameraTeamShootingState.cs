/*
 * Camera state for a shot. On entry it computes a position over the shooter's shoulder and a
 * rotation aimed below the basket. Each update it blends from the entry pose toward that pose,
 * with time slowed to 0.05 until the blend passes 0.8. Block() switches to aiming at the defender
 * in slow motion, then ramps time back to 1 and hands over to the block camera state. The field of
 * view narrows with the ball's distance until a score is seen, then eases back to its original
 * value, which is also restored on exit.
 */
using UnityEngine;

public class CameraTeamShootingState : BaseCameraState {

	private const float zOffset = 3f;
	private const float yOffset = 2f;
	private const float xOffset = 0f;
	
	private Animator animator;
	private float fovOriginal;

	public bool rotating;
	public float delayLook;
	private float lookDamping;

	private float initial_lerp;
	private Quaternion initial_rot;
	private Vector3 initial_pos;

	private Vector3 p;
	private Quaternion r;

	private bool possessionScored;

	private bool lookDefender;
	private bool lookBall;
	private float timeSlow;

	private PlayerStateController defender;

	public CameraTeamShootingState (CameraStateController sm) : base(sm)
	{
	}

	public override void OnEnterState() {

		animator = cameraController.gameObject.GetComponent<Animator>();
		animator.enabled = false;

		lookDefender = false;
		lookBall = false;
		timeSlow = 0f;

		// Without a shooter the camera stays where it is, with no slow motion, and leaving restores
		// its field of view.
		if (Game.Instance.ball.playerShot == null) {
			fovOriginal = cameraController.camera.fieldOfView;
			// With no shooter, the target equals the current pose and the blend starts at 1, so
			// the camera holds still.
			initial_pos = p = cameraController.transform.position;
			initial_rot = r = cameraController.transform.rotation;
			initial_lerp = 1f;
			return;
		}

		defender = Game.Instance.GetDefenderFromAttacker (Game.Instance.ball.playerShot);

		p = Game.Instance.ball.playerShot.transform.position;
		p.y = 1.1f;

		// The position is 0.8 units to the shooter's right or left, depending on the dribbling
		// hand, and 3.5 units behind, based at height 1.1.
		p = p + Game.Instance.ball.playerShot.transform.right * (Game.Instance.ball.playerShot.handBouncing == 1 ? 0.8f : -0.8f)
			- Game.Instance.ball.playerShot.transform.forward * 3.5f;

		fovOriginal = cameraController.camera.fieldOfView;

		initial_lerp = 0f;
		// For a shooter that is not player-controlled, the blend starts at 0.95. That is past 0.8,
		// so there is no slow motion and the move is nearly complete.
		if (!Game.Instance.ball.playerShot.isControlled)
			initial_lerp = 0.95f;

		initial_pos = cameraController.transform.position;
		initial_rot = cameraController.transform.rotation;

		// The aim point is one unit below the basket, viewed from the target position p.
		Vector3 d = Game.Instance.canasta.position - Vector3.up;

		r = Quaternion.LookRotation( (d - p).normalized, Vector3.up);

		lookDamping = 20f;
		rotating = true;
		delayLook = -1f;
		possessionScored = false;
	}

	/// <summary>
	/// Time slows to 0.05 at once. timeSlow then holds it for 1 unit of TimeManagement time before
	/// the ramp-up starts in Recalculate.
	/// </summary>
	public void Block() {
		Time.timeScale = 0.05f;
		timeSlow = 1f;
		lookDefender = true;
	}

	public override void OnExitState() {
		cameraController.camera.fieldOfView = fovOriginal;
	}

	public override void OnUpdate() {

		Recalculate ();
	}

	public void StopLookingAtBall(float delay) {
		if (delayLook >= 0f)
			return;

		delayLook = delay;
	}

	private void Recalculate() {

		// Latches the game's scored flag so the FOV behaviour switches for the rest of this shot.
		if (Game.Instance.possessionScored && !possessionScored) {
			possessionScored = true;
		}

		var dist = Vector3.Distance(Game.Instance.ball.transform.position, cameraController.transform.position);

		float fov;
		
		// Example: at distance 6 the FOV is Lerp(40,55,0.4) = 46, and beyond 10 it is 40. Within 3
		// units, or after a score, the original FOV is used.
		if (dist <= 3f || possessionScored) {
			fov = fovOriginal;
		} else {
			fov = Mathf.Lerp(40, 55, (10 - dist) / 10);
		}

		if (lookDefender) {
			// While the block is shown, the rotation aims from p at one unit above the defender.
			Vector3 d = defender.transform.position + Vector3.up;

			r = Quaternion.LookRotation( (d - p).normalized, Vector3.up);
			timeSlow -= TimeManagement.GetDT();
			if (timeSlow <= 0f) {
				// After the hold, the time scale rises by 2×dt per update. Once it passes 1 it is
				// set to 1 and the camera changes to the block state, and returning skips the rest
				// of this frame.
				Time.timeScale += TimeManagement.GetDT() * 2f;
				if (Time.timeScale > 1f) { 
					Time.timeScale = 1f;

					lookDefender = false;
					cameraController.ChangeState(ECameraState.CS_TEAM_BLOCK);
					return;
				}
			}
		} else {
			// Starting from 0 at 1.5 per second, the slow phase lasts about 0.53 s of
			// TimeManagement time.
			if( initial_lerp<0.8f )
				Time.timeScale = 0.05f;
			else
				Time.timeScale = 1;
		}

		if (lookBall) {
			Vector3 d = Game.Instance.ball.transform.position;
			d.y = Mathf.Clamp(d.y, 0.5f, 2f);
			r = Quaternion.LookRotation((d - cameraController.transform.position).normalized, Vector3.up);
		}

		// Vector3.Slerp clamps t, so once the blend reaches 1 the camera stays at p.
		cameraController.transform.position = Vector3.Slerp (initial_pos, p, initial_lerp);

		if (delayLook >= 0f) {
			delayLook -= Time.deltaTime;

			if (delayLook <= 0f) {
				delayLook = -1f;
				rotating = false;
			}
		}

		if (!rotating) {
			lookDamping -= Time.deltaTime * 6f;
			lookDamping = Mathf.Clamp(lookDamping, 0f, 4f);
		}

		// After a score, the FOV eases at 0.5 instead of 3, six times slower.
		cameraController.camera.fieldOfView = Mathf.Lerp(cameraController.camera.fieldOfView, fov , Time.deltaTime * (possessionScored ? 0.5f : 3));

		cameraController.transform.rotation = Quaternion.Lerp (initial_rot, r, initial_lerp);

		initial_lerp += TimeManagement.GetDT() * 1.5f;
		// The cap of 2 keeps the blend factor bounded.
		initial_lerp = Mathf.Clamp (initial_lerp, 0f, 2f);

	}
}
