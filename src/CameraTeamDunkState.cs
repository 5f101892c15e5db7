/*
 * Camera state for a dunk. On entry it jumps to one of two preset positions, chosen by which side
 * of the basket the carrier is on, and faces the ball. Each update it keeps turning toward the
 * ball at the rate lookDamping. StopLookingAtBall starts a countdown. When it ends, the damping
 * decays to 0 and the camera stops following the ball.
 */
using UnityEngine;

public class CameraTeamDunkState : BaseCameraState {

	private PlayerStateController player;

	public bool rotating;
	public float delayLook;
	private float lookDamping;

	public CameraTeamDunkState (CameraStateController sm) : base(sm) {
	}

	public override void OnEnterState() {
		lookDamping = 5f;
		rotating = true;
		delayLook = -1f;

		player = Game.Instance.GetPlayerWithBall ();

		if (player != null) {
			Vector3 basketToPlayer = player.transform.position - Game.Instance.canasta.position;
			basketToPlayer.y=0f;

			// An angle under 90° between the basket's forward axis and the horizontal
			// basket-to-player vector puts the player in front of the basket, which selects the
			// right-side position.
			if (Vector3.Angle (Game.Instance.canasta.forward, basketToPlayer) < 90f) {
				cameraController.transform.position = cameraController.dunkPosFromRight.position;
			} else {
				cameraController.transform.position = cameraController.dunkPosFromLeft.position;
			}

			cameraController.transform.rotation = Quaternion.LookRotation((Game.Instance.ball.transform.position - cameraController.transform.position).normalized, Vector3.up);
		}
	}
	
	public override void OnExitState() {
	}
	
	/// <summary>
	/// delayLook of -1 means no countdown is running. A countdown that is already running is not
	/// restarted.
	/// </summary>
	public void StopLookingAtBall(float delay) {
		if (delayLook >= 0f)
			return;

		delayLook = delay;
	}
	
	public override void OnUpdate() {


		// If no carrier was found on entry, the camera is left untouched.
		if (player == null)
			return;


		if (delayLook >= 0f) {
			delayLook -= Time.deltaTime;

			if (delayLook <= 0f) {
				delayLook = -1f;
				rotating = false;
			}
		}

		if (!rotating) {
			// Damping starts at 5, is clamped to 4 on the first frame, then falls by 10 per
			// second, so it reaches 0 about 0.4 s after the stop.
			lookDamping -= Time.deltaTime * 10f;
			lookDamping = Mathf.Clamp(lookDamping, 0f, 4f);
		}

		cameraController.transform.rotation = Quaternion.Lerp(cameraController.transform.rotation, 
		                                                      Quaternion.LookRotation( (Game.Instance.ball.transform.position - cameraController.transform.position).normalized, Vector3.up), 
		                                                      Time.deltaTime * lookDamping);
	}

}
