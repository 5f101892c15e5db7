/*
 * Camera state for a blocked shot. It places the camera at a point 3 units high at the basket and
 * aims it at the ball, from a height of 0.8. It widens the field of view as the ball gets closer
 * and restores the original field of view on exit. initial_lerp starts at 1 and grows each update.
 * From the second update on, the rotation is re-aimed at the ball from the camera's actual
 * position.
 */
using UnityEngine;

public class CameraTeamBlockState : BaseCameraState {

	private const float zOffset = 1f;
	private const float yOffset = 2f;
	private const float xOffset = 1f;


	private PlayerStateController defender;
	private Animator animator;

	private float fovOriginal;

	private float initial_lerp;
	private Quaternion initial_rot;
	private Vector3 initial_pos;
	private Vector3 p;
	private Quaternion r;

	public CameraTeamBlockState (CameraStateController sm) : base(sm) {
	}
	
	public override void OnEnterState() {
		
		animator = cameraController.gameObject.GetComponent<Animator>();
		// Disabling the Animator keeps it from overriding the transform this state sets.
		animator.enabled = false;

		// Without a shooter only the defender is not looked up.
		if (Game.Instance.ball.playerShot != null)
			defender = Game.Instance.GetDefenderFromAttacker (Game.Instance.ball.playerShot);

		p = Game.Instance.canasta.position;
		p.y = 3f;

		fovOriginal = cameraController.camera.fieldOfView;

		initial_lerp = 1f;
		initial_pos = cameraController.transform.position;
		initial_rot = cameraController.transform.rotation;

		Vector3 d = Game.Instance.ball.transform.position;
		d.y = 0.8f;

		// The initial aim runs from the basket point toward the ball at height 0.8.
		r = Quaternion.LookRotation( (d - p).normalized, Vector3.up);
	}

	public override void OnExitState() {
		cameraController.camera.fieldOfView = fovOriginal;
	}
	
	public override void OnUpdate() {
		
		Recalculate ();
	}

	private void Recalculate() {

		var dist = Vector3.Distance(Game.Instance.ball.transform.position, cameraController.transform.position);

		// Example: at distance 4 the FOV is Lerp(60,65,0.6) = 63. At 10 or more it is 60, and at 0
		// it is 65, because Mathf.Lerp clamps t.
		float fov = Mathf.Lerp(60, 65, (10 - dist) / 10);

		if (initial_lerp < 0.8f) {
			Time.timeScale = 0.01f;
		} else {
			Time.timeScale = TimeManagement.GetTimeScale();
		}

		if (initial_lerp > 1f) {
			// Once past 1, the look target is rebuilt every frame from the camera's current
			// position.
			Vector3 d = Game.Instance.ball.transform.position;
			d.y = 0.8f;
			r = Quaternion.LookRotation( (d - cameraController.transform.position).normalized, Vector3.up);
		}



		cameraController.camera.fieldOfView = Mathf.Lerp(cameraController.camera.fieldOfView, fov, Time.deltaTime * 3);


		// Vector3.Slerp clamps t to [0,1], so once initial_lerp reaches 1 the camera stays at the
		// basket point.
		cameraController.transform.position = Vector3.Slerp(initial_pos, p, initial_lerp);
		if (initial_lerp <= 1f) {
			cameraController.transform.rotation = 	Quaternion.Lerp(initial_rot, r, initial_lerp);
		} else {
			cameraController.transform.rotation = Quaternion.Lerp(cameraController.transform.rotation, r, 10f);
		}
		
		initial_lerp += TimeManagement.GetDT() * 1.5f;
		
	}
	
}
