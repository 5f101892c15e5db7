/*
 * Plays footstep, jump, grab, throw and clap sounds at the player's position, and forwards dunk
 * and ball-release cues to the player state controller, all through public no-argument methods
 * that the Animator's animation events can call by name. Awake looks up the PlayerModel on the
 * same GameObject and loads every clip, choosing one of two step and jump sets according to
 * Game.isParket(). Awake must run before any event fires, because the forwarding methods need the
 * model and the sound methods need the clips.
 */
using UnityEngine;

public class PlayerAnimEvents : MonoBehaviour {

	private PlayerModel model;
	private AudioClip[] player_step_audio;
	private AudioClip player_jump_step_audio;
	private AudioClip player_grab_ball_audio;
	private AudioClip player_swipe_ball_audio;
	private AudioClip player_clap_hands;
	private float time_grab = 0;

	void Awake () {
		model = GetComponent<PlayerModel> ();
		// Three step variants are loaded; RunStep picks one of them at random on each call.
		player_step_audio = new AudioClip[3];
		if (Game.isParket ()) {
			player_step_audio[0] = (AudioClip)Resources.Load ("Audios/step_parket");
			player_step_audio[1] = (AudioClip)Resources.Load ("Audios/step_parket2");
			player_step_audio[2] = (AudioClip)Resources.Load ("Audios/step_parket3");
			player_jump_step_audio = (AudioClip)Resources.Load ("Audios/salt_parket");
		} else {
			player_step_audio[0] = (AudioClip)Resources.Load ("Audios/step_ciment");
			player_step_audio[1] = (AudioClip)Resources.Load ("Audios/step_ciment2");
			player_step_audio[2] = (AudioClip)Resources.Load ("Audios/step_ciment3");
			player_jump_step_audio = (AudioClip)Resources.Load ("Audios/salt_ciment");
		}
		player_grab_ball_audio = (AudioClip)Resources.Load ("Audios/agafar pilota");
		player_swipe_ball_audio = (AudioClip)Resources.Load ("Audios/pilota_llencar");
		player_clap_hands = (AudioClip)Resources.Load ("Audios/clap_hands");
	}

	public void StartDunkMinigame()
	{
		model.playerController.StartDunkMinigame ();
	}

	public void DropBallFromDunk(){
		model.playerController.DropBallFromDunk ();
	}

	public void OnAnimationEventRelaseBall(){
		model.playerController.OnAnimationEventRelaseBall ();
	}

	public void RunStep(){
		// The int overload of Random.Range excludes its upper bound, so the index is 0, 1 or 2.
		AudioSource.PlayClipAtPoint (player_step_audio[Random.Range(0,player_step_audio.Length)], transform.position);
	}
	
	public void JumpStep(){
		AudioSource.PlayClipAtPoint (player_jump_step_audio, transform.position);
	}

	public void GrabBall(){
		// Limits the grab sound to one play per 1.5 seconds of real time, ignoring the time scale.
		// Because time_grab starts at 0, the first grab plays once more than 1.5 seconds have
		// passed since startup.
		if(Time.realtimeSinceStartup - time_grab > 1.5f){
			AudioSource.PlayClipAtPoint (player_grab_ball_audio, transform.position);
			time_grab = Time.realtimeSinceStartup;
		}
	}

	public void EnableColliderBall(){
	}

	public void SwipeBall(){
		AudioSource.PlayClipAtPoint (player_swipe_ball_audio, transform.position);
	}

	public void ClapHands(){
		AudioSource.PlayClipAtPoint (player_clap_hands, transform.position);
	}
	
	public void SpinLegend()
	{
		// Needs the Ball bone to have at least one child, or GetChild(0) throws. The ball is
		// detached into world space and made non-kinematic so physics moves it, then pushed along
		// world up.
		GameObject ball = model.GetBallBone ().GetChild (0).gameObject;
		ball.transform.SetParent (null);
		ball.rigidbody.isKinematic = false;
		ball.rigidbody.AddForce (Vector3.up * 300);
	}
}
