/*
 * Camera state for replays. On entry it places the camera near the basket at one of four random
 * offsets, aims at the ball and sets the field of view from the ball's distance. Each update it
 * turns toward a point one unit past the ball in the direction of the basket. StopLookingAtBall
 * starts a countdown, flagged by countingLook, after which the turning damps out. LookAtBall
 * restores full tracking. The original field of view is restored on exit.
 */
using UnityEngine;

public class CameraTeamReplayState : BaseCameraState {

	private const float zOffset = 3f;
	private const float yOffset = 2f;
	private const float xOffset = 0f;
	
	private float initial_lerp;
	
	private Animator animator;
	private float fovOriginal;

	public bool rotating;
	public float delayLook;
	private bool countingLook;
	private float lookDamping;

	private Vector3 vCanastaBall;

	public CameraTeamReplayState (CameraStateController sm) : base(sm) {
	}

	public override void OnEnterState() {
		
		animator = cameraController.gameObject.GetComponent<Animator>();
		animator.enabled = false;
		
		Vector3 p = Game.Instance.canasta.transform.position;
		p.y = 2f;
		// The integer Random.Range(0,2) returns 0 or 1. That gives z ±5 and x +7 or +0
		// independently, so there are four possible positions.
		p.z += 5f * (UnityEngine.Random.Range (0, 2) == 0 ? 1f : -1f);
		p.x += UnityEngine.Random.Range (0, 2) == 0 ? 7f : 0f;

		cameraController.transform.position = p;
		cameraController.transform.rotation = Quaternion.LookRotation( (Game.Instance.ball.transform.position - cameraController.transform.position).normalized, Vector3.up);

		fovOriginal = cameraController.camera.fieldOfView;
		var dist = Vector3.Distance(Game.Instance.ball.transform.position, cameraController.transform.position);
		// Example: at distance 5 the FOV is Lerp(20,60,0.5) = 40. At 10 or more it is 20, and near
		// 0 it is 60.
		float fov = Mathf.Lerp(20, 60, (10 - dist) / 10);
		lookDamping = 4f;
		rotating = true;
		delayLook = -1f;
		countingLook = false;

		cameraController.camera.fieldOfView = fov;
	}

	/// <summary>
	/// Resets tracking to the entry values and cancels any pending countdown.
	/// </summary>
	public void LookAtBall() {
		lookDamping = 4f;
		rotating = true;
		delayLook = -1f;
		countingLook = false;
	}

	public override void OnExitState() {
		cameraController.camera.fieldOfView = fovOriginal;
	}
	
	public override void OnUpdate() {
		
		Recalculate ();
	}
	
	/// <summary>
	/// Calls are ignored while a countdown runs. A delay of 0 stops tracking on the next update.
	/// </summary>
	public void StopLookingAtBall(float delay) {
		if (countingLook)
			return;
		
		countingLook = true;
		delayLook = delay;
	}
	
	private void Recalculate() {

		var dist = Vector3.Distance(Game.Instance.ball.transform.position, cameraController.transform.position);
		
		float fov = Mathf.Lerp(20, 60, (10 - dist) / 10);
		
		if (countingLook) {
			delayLook -= Time.deltaTime;
			
			if (delayLook <= 0f) {
				countingLook = false;
				rotating = false;
			}
		}


		
		
		// After the stop, damping falls by 6 per second from at most 4, reaching 0 within about
		// 0.67 s, and the FOV is held. While tracking, the FOV eases toward the distance-based
		// value.
		if (!rotating) {
			
			lookDamping -= Time.deltaTime * 6f;
			lookDamping = Mathf.Clamp(lookDamping, 0f, 4f);
			
		} else {
			cameraController.camera.fieldOfView = Mathf.Lerp(cameraController.camera.fieldOfView, fov, Time.deltaTime * 3);
		}

		// The aim point is the ball shifted one unit toward the basket.
		vCanastaBall = Game.Instance.canasta.position - Game.Instance.ball.transform.position;
		vCanastaBall = vCanastaBall.normalized;

		Quaternion r = Quaternion.LookRotation( (Game.Instance.ball.transform.position + vCanastaBall - cameraController.transform.position).normalized, Vector3.up);
		cameraController.transform.rotation = Quaternion.Slerp(cameraController.transform.rotation, 
		                                                       r, 
		                                                       Time.deltaTime * lookDamping); 
	}
	
}
