/*
 * Camera state that follows the ball carrier from behind, on the side away from the carrier's
 * basket, and slides sideways with the dribbling hand. On entry it records the camera's pose and
 * resets the offsets. Each update, UpdateTarget recomputes a target position p and rotation r.
 * OnUpdate then blends from the recorded pose to that target while initial_lerp rises from 0 to 1,
 * and afterwards chases the moving target with damping. The Animator is disabled so it does not
 * drive the transform.
 */
using UnityEngine;

public class CameraTeamAttackState : BaseCameraState {

	private const float zOffset = 2.2f;
	private const float yOffset = 1f;
	private const float xOffset = 2f;

	private PlayerStateController player;
	private Animator animator;

	private float currentXOffset;
	private float currentZOffset;

	public bool rotating;
	public float delayLook;
	private float lookDamping;

	private float initial_lerp;
	private Quaternion initial_rot;
	private Vector3 initial_pos;

	private Vector3 p;
	private Quaternion r;

	public CameraTeamAttackState (CameraStateController sm) : base(sm) {
	}

	public override void OnEnterState() {

		// The carrier is looked up again once the player followed no longer holds the ball.
		if (player == null || !player.hasBall) {
			player = Game.Instance.GetPlayerWithBall();
		}
		
		initial_pos = cameraController.transform.position;
		initial_rot = cameraController.transform.rotation;

		animator = cameraController.gameObject.GetComponent<Animator>();
		animator.enabled = false;

		currentXOffset = 0f;
		currentZOffset = zOffset;

		initial_lerp = 0f;

		// With immediateTransition, initial_lerp starts at 1, so the first update places the
		// camera exactly on the target.
		if (cameraController.immediateTransition) {
			initial_lerp = 1f;
		}

	}
	
	public override void OnUpdate() {

		UpdateTarget ();

		// For roughly the first tenth of a second of TimeManagement time, time runs at 0.05 speed.
		if( initial_lerp<0.1f )
			 Time.timeScale = 0.05f;
		else
			Time.timeScale = TimeManagement.GetTimeScale();
		
		// Up to 1, the pose is interpolated from the entry pose. Past 1, it follows the target at
		// rates of 5 for position and 10 for rotation per second.
		if (initial_lerp <= 1f) {
			cameraController.transform.position = Vector3.Slerp (initial_pos, p, initial_lerp);
			cameraController.transform.rotation = Quaternion.Lerp (initial_rot, r, initial_lerp);
		} else {
			cameraController.transform.position = Vector3.Lerp (cameraController.transform.position, p, TimeManagement.GetDT() * 5f);
			cameraController.transform.rotation = Quaternion.Lerp (cameraController.transform.rotation, r, TimeManagement.GetDT() * 10f);
		}

		initial_lerp += TimeManagement.GetDT() * 1f;
		// The cap of 2 keeps initial_lerp in the follow branch without letting it grow without
		// bound.
		initial_lerp = Mathf.Clamp(initial_lerp, -1f, 2f);
	}

	private void UpdateTarget() {

		// The side offset moves at 6 units per second toward the dribbling hand and is clamped to
		// ±2 below. From 0 it reaches 2 in about a third of a second.
		if (player.handBouncing == 1) {
			currentXOffset += TimeManagement.GetDT() * 6f;
		} else {
			currentXOffset -= TimeManagement.GetDT() * 6f;
		}

		// While the ball is off screen, the camera pulls back toward 4.2 units, twice as fast as
		// it returns to 2.2.
		if (Game.Instance.ball.renderer.IsVisibleFrom (cameraController.camera)) {
			currentZOffset = Mathf.Lerp(currentZOffset, zOffset, Time.deltaTime*5f);
		} else {
			currentZOffset = Mathf.Lerp(currentZOffset, zOffset+2f, Time.deltaTime*10f);
		}

		currentXOffset = Mathf.Clamp(currentXOffset, -xOffset, xOffset);

		p = player.transform.position - player.canasta.position;
		p.y = 0f;
		p = p.normalized;

		Vector3 u = player.canasta.position - player.transform.position;
		u.y = 0f;

		Vector3 v = Game.Instance.canasta.position - u * 0.75f;
		v.y = 2f;

		Vector3 s = v - cameraController.transform.position;
		r = Quaternion.LookRotation(s.normalized) * Quaternion.Euler(cameraController.eulerOffset);

		// w is horizontal and perpendicular to the carrier-to-basket line, which gives the
		// sideways axis for currentXOffset.
		Vector3 w = -Vector3.Cross (u, Vector3.up);

		// Example: carrier at (0,0,0) with the basket at (0,0,10) gives p direction (0,0,-1), so
		// the target is (0,1,-2.2) before the side shift.
		p = player.transform.position + p * currentZOffset;
		p.y = yOffset;
		p = p + w.normalized * currentXOffset;
	}



}
