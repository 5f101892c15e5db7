/*
 * Camera state for the start of a defense. It places the camera 5 units in front of the ball
 * carrier at height 1.1, computed once on entry, looking back at the carrier. Each update it
 * re-aims at a point one unit above the carrier. The blend starts at 1, so the first update lands
 * directly on the target with time at scale 1. The delayLook countdown lowers lookDamping once it
 * expires.
 */
using UnityEngine;

public class CameraTeamStartDefenseState : BaseCameraState {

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

	private PlayerStateController player;

	public CameraTeamStartDefenseState (CameraStateController sm) : base(sm)
	{
	}
	
	private void UpdatePosition() {
		p = player.transform.position;
		p.y = 1.1f;
		// Example: a carrier at the origin facing +z with a horizontal forward gives (0, 1.1, 5).
		// The right-axis term adds no sideways shift.
		p = p + player.transform.right * 0f + player.transform.forward * 5f;
	}
	
	private void UpdateRotation() {
		Vector3 d = player.transform.position + Vector3.up;
		// The rotation points from p back toward the carrier.
		r = Quaternion.LookRotation( (d - p).normalized, Vector3.up);
	}
	
	public override void OnEnterState() {
		
		animator = cameraController.gameObject.GetComponent<Animator>();
		animator.enabled = false;
		
		player = Game.Instance.GetPlayerWithBall ();
		
		UpdatePosition ();
		UpdateRotation ();
		
		initial_pos = cameraController.transform.position;
		initial_rot = cameraController.transform.rotation;
		
		// A blend of 1 puts the camera on p and r on the first update. Clamped interpolation keeps
		// it there as the value grows.
		initial_lerp = 1f;
		
		lookDamping = 20f;
		rotating = true;
		delayLook = -1f;
		
	}
	
	public override void OnUpdate() {
		
		// Below 0.8, time is slowed to 0.05. Otherwise it is set to 1.
		if (initial_lerp < 0.8f) {
			Time.timeScale = 0.05f;
		} else {
			Time.timeScale = 1f;
		}
		
		cameraController.transform.position = Vector3.Slerp (initial_pos, p, initial_lerp);
		
		// delayLook of -1 means no countdown. When a countdown expires, rotating is cleared and
		// damping starts to fall.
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
		
		
		// Re-aimed every frame, because the carrier keeps moving while p stays fixed.
		UpdateRotation ();
		
		cameraController.transform.rotation = Quaternion.Lerp (initial_rot, r, initial_lerp);
		
		initial_lerp += TimeManagement.GetDT() * 1.5f;
	}
	
}
