/*
 * Basket trigger that scores the ball. Entering plays a sound and runs the same check as staying
 * inside the trigger. The check scores an active ball that has a shooter, then clears bActive so
 * the shot counts once. Exiting raises the static eventOnScore with the exiting collider's Ball
 * component. Outside the RULETA game type, it also tells a dunk or shooting camera state to stop
 * looking at the ball.
 */
using System;
using UnityEngine;

public class CanastaCheckTrigger : MonoBehaviour {

	private AudioClip audio_canasta;

	/// <summary>
	/// The event is static, so all basket triggers share the same subscribers.
	/// </summary>
	public static event Action<Ball> eventOnScore;

	void Start() {
		// If the resource is missing, the clip is null and no sound plays on entry.
		audio_canasta = (AudioClip)Resources.Load ("Audios/pilota_entra a l aro");
	}

	void OnTriggerExit(Collider other){
				
		if (eventOnScore != null) {
			eventOnScore (other.collider.gameObject.GetComponent<Ball>());
		}
				
	}

	void OnTriggerEnter(Collider other){

		if (audio_canasta != null) {
			AudioSource.PlayClipAtPoint(audio_canasta, transform.position);
		}

		OnTriggerStay (other);
	}

	void OnTriggerStay(Collider other){
		if (other.collider.gameObject) {

			Ball b = other.collider.gameObject.GetComponent<Ball>();

			// Only a ball that is still active and has a shooter can score. Clearing bActive below
			// makes later stay calls skip this block.
			if (b != null && b.bActive && b.playerShot != null) {

				// In team mode, every player's input on both teams is reset.
				if (b.playerShot.bTeamMode) {
					foreach(PlayerStateController p in Game.Instance.Team1) {
						p.input.Reset();
					}

					foreach(PlayerStateController p2 in Game.Instance.Team2) {
						p2.input.Reset();
					}
				}
				
				Game.Instance.possessionScored = true;

				b.bActive = false;

				b.playerShot.AddScoreToTeam(b);
				
				// The power effect is removed before the shooter's powerController is flagged to
				// generate power.
				if (b.bShouldGivePowerup) {
					b.RemovePowerEffect();
				}

				if (b.bShouldGivePowerup) {
					b.playerShot.powerController.bGeneratePower = true;
					
					if( b.playerShot.isControlled ) {
						Game.Instance.uiGame.GetComponent<TutorialGame>().OnScoredFire();
					}
				}
			}


			// In RULETA games the method returns before touching the camera.
			if (Game.Instance.gameType == Game.GAME_TYPE.RULETA)
				return;

			// A delay of 0 makes the camera stop tracking the ball on its next update.
			if ( b != null && Game.Instance.cameraController.currentState is CameraTeamDunkState) {
				((CameraTeamDunkState)(Game.Instance.cameraController.currentState)).StopLookingAtBall(0f);
			} else if (b != null && Game.Instance.cameraController.currentState is CameraTeamShootingState) {
				((CameraTeamShootingState)(Game.Instance.cameraController.currentState)).StopLookingAtBall(0f);
			}

		}
	}
}
