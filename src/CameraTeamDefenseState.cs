/*
 * Camera state for defense. Each update it finds the ball carrier and places the camera 3.2 units
 * from the carrier toward the basket, at height 1, shifted sideways by a smoothed offset. It then
 * turns the camera to a point just in front of the carrier. With no carrier, it only turns toward
 * the ball. initial_lerp, which starts at 0 on entry, acts as the blend factor, so the camera
 * moves in gradually and then snaps to the target once the factor reaches 1.
 */
using UnityEngine;

public class CameraTeamDefenseState : BaseCameraState {

	private const float zOffset = -3.2f;
	private const float yOffset = 1f;
	private const float xOffset = 2f;

	private PlayerStateController player;

	private float initial_lerp;

	private Animator animator;

	private float currentXOffset;

	public CameraTeamDefenseState (CameraStateController sm) : base(sm) {
	}
	
	public override void OnEnterState() {
		
		animator = cameraController.gameObject.GetComponent<Animator>();
		animator.enabled = false;
		initial_lerp = 0f;
		
	}
	
	public override void OnExitState() {
	}
	
	public override void OnUpdate() {
		
		Recalculate ();
	}
	
	private void Recalculate() {

		player = Game.Instance.GetPlayerWithBall ();

		// With no carrier, the position is left alone and only the rotation eases toward the ball.
		if (player == null) {
			cameraController.transform.rotation = Quaternion.Lerp (cameraController.transform.rotation, 
				                                                  Quaternion.LookRotation( Game.Instance.ball.transform.position - cameraController.transform.position ), 
				                                                  Time.deltaTime * 4f);
			return;
		}

		// The sign of handBouncing picks which side (±2) the offset eases toward, at a rate of 2
		// per second of TimeManagement time.
		if (player.handBouncing == -1) {
			currentXOffset = Mathf.Lerp(currentXOffset, xOffset, TimeManagement.GetDT()*2f);
		} else {
			currentXOffset = Mathf.Lerp(currentXOffset, -xOffset, TimeManagement.GetDT()*2f);
		}

		Vector3 v = cameraController.transform.position;

		Vector3 dif = player.transform.position - Game.Instance.canasta.position;
		dif.y = 0f;
		dif = dif.normalized;

		Vector3 dif2 = dif;
		dif2.y = 0f;
		Vector3 w = -Vector3.Cross (dif2.normalized, Vector3.up);

		// Because zOffset is negative and dif points from the basket to the player, this moves
		// toward the basket. Example: player at (0,0,0) with the basket at (0,0,10) gives
		// (0,1,3.2).
		v = player.transform.position + dif * zOffset;
		v.y = yOffset;
		v = v + w.normalized * currentXOffset;
		
		// The look point is half a unit from the carrier toward the basket, 1.1 units above the
		// carrier.
		Vector3 t = player.transform.position - dif * 0.5f + Vector3.up * 1.1f;

		// immediateTransition forces the blend factor to 1 each frame, so the camera snaps to the
		// target.
		if (cameraController.immediateTransition) {
			initial_lerp = 1f;
		}

		// On the first update initial_lerp is 0, so nothing moves. It grows by 1.5 per second, and
		// Lerp clamps it at 1.
		cameraController.transform.position = Vector3.Lerp(cameraController.transform.position, v, initial_lerp);
		Quaternion r = Quaternion.LookRotation ((t - cameraController.transform.position).normalized);
		r *= Quaternion.Euler (new Vector3 (0f, 0f, 0f));
		cameraController.transform.rotation = Quaternion.Lerp (cameraController.transform.rotation, r, initial_lerp);

		// Zeroing the z Euler angle removes any roll left by the blend.
		Vector3 z = cameraController.transform.localEulerAngles;
		z.z = 0f;
		cameraController.transform.localEulerAngles = z;


		initial_lerp += TimeManagement.GetDT()*1.5f;
		Mathf.Clamp (initial_lerp, 0f, 1f);
	}
	
}
