/*
 * Animates one crowd spectator. Start picks a random idle clip and loads a clap sound. When a game
 * exists, it also subscribes to the player's score, fail, dunk and streak events. Each LateUpdate
 * turns the head bone toward the ball in play or the user's player, scales animation speed for
 * pause and bullet time, and fires a random talk trigger. Every reaction handler resets all
 * reaction triggers before setting one, so only the newest reaction is pending. With no animation
 * candidates, Start returns before game is assigned, so LateUpdate does nothing.
 */
using UnityEngine;

public class SpectatorController : MonoBehaviour {

	public enum ETalkDirection { LEFT, RIGHT, BOTH, NONE };
	public string[] animationCandidates;
	public ETalkDirection talkDirection = ETalkDirection.BOTH;
	
	/// <summary>
	/// Mean gap in seconds between talks. Each check adds a random offset of -5 to +10, so a talk
	/// fires after 10 to 25 seconds.
	/// </summary>
	const float baseTimeTalkDelay = 15f;
	float lastTimeTalk = 0f;
	Transform headBone;
	Animator animator;
	Game game;
	Ball currentBall;
	Transform lookTransform;
	Quaternion lookAt;
	AudioClip player_clap_hands;
	
	void Start()
	{
		player_clap_hands = Resources.Load("Audios/clap_hands") as AudioClip;
		
		animator = GetComponent<Animator>();
		if (animationCandidates == null || animationCandidates.Length == 0)
			return;
		// Starting at 15 holds off the first talk until Time.time reaches at least 25, because the
		// elapsed time must be at least 10.
		lastTimeTalk = baseTimeTalkDelay;
		game = Game.Instance;
		animator.Play(animationCandidates[Random.Range(0, animationCandidates.Length)]);
		// Path to the head bone in the rig hierarchy. If it is not found, the head-look step is
		// skipped, but speed control and talking still run.
		headBone = transform.Find("Bip_TurboHub001/Bip_TurboSpine1/Bip_TurboSpine2/Bip_TurboSpine3/Bip_TurboHub002/Bip_TurboSpine/Bip_TurboHub004");
		
		if (game != null)
		{
			PlayerStateController.eOnScored += OnPlayerScored;
			PlayerStateController.eOnFail += OnPlayerFail;
			
			PlayerStateController.eOnDunk += Hurray;
			PlayerStateController.eOnConsecutiveShots += Hurray;
		}
	}
	
	/// <summary>
	/// Removing a handler that was never added is harmless for C# events, so this also works when
	/// Start skipped the subscriptions.
	/// </summary>
	void OnDisable()
	{			
		PlayerStateController.eOnScored -= OnPlayerScored;
		PlayerStateController.eOnFail -= OnPlayerFail;
		PlayerStateController.eOnDunk -= Hurray;
		PlayerStateController.eOnConsecutiveShots -= Hurray;
	}
	
	
	/// <summary>
	/// Runs after the Animator has posed the skeleton, so the head rotation below is added on top
	/// of this frame's animation instead of being overwritten.
	/// </summary>
	void LateUpdate()
	{
		if (game == null)
			return;
		if (headBone != null)
		{
			// Target priority: first the game's current ball, then the last remembered ball while
			// it is still active and airborne, otherwise the search in AssignLookTransform.
			if (game.ball != null)
			{
				lookTransform = game.ball.transform;
				currentBall = game.ball;
			}
			else if (currentBall != null && currentBall.gameObject.activeSelf && currentBall.bUpInTheAir)
			{
				lookTransform = currentBall.transform;
			}
			else
				AssignLookTransform();
			
			if (lookTransform != null && animator != null)
			{				
				// Head tracking pauses while the base layer plays a state tagged talk, so the talk
				// animation alone drives the head.
				if (!animator.GetCurrentAnimatorStateInfo(0).IsTag("talk"))
				{
					Debug.DrawLine(headBone.position, lookTransform.position, Color.yellow);
					// Eases toward a point one unit above the target, closing a fraction of 4 ×
					// deltaTime of the remaining rotation each frame.
					lookAt = Quaternion.Lerp(lookAt,
					                         Quaternion.LookRotation(lookTransform.position + Vector3.up - headBone.position),
					                         Time.deltaTime * 4f);
					
					// Pitch is limited to -20..30 degrees and yaw relative to the body to ±50, so
					// a target 70 degrees to the side gives a yaw of 50. No rotation is applied
					// when either angle is exactly zero.
					float deltaXaxis = Mathf.Clamp(Mathf.DeltaAngle(0, -lookAt.eulerAngles.x), -20f, 30f);
					float deltaYaxis = Mathf.Clamp(Mathf.DeltaAngle(0, transform.eulerAngles.y - lookAt.eulerAngles.y), -50f, 50f);
					if (deltaYaxis != 0f && deltaXaxis != 0f)
						headBone.Rotate(deltaYaxis, 0, deltaXaxis);
				}
			}
		}

		//pausa
		if (game.isPaused)
		{
			animator.speed = 0;
		}
		else
		{

			float speedMultiplier;

			if (Game.Instance.Team1[0].powerController.Powers[(int)EPowerType.P_BULLETTIME].IsActive)
				speedMultiplier = 0.1f;
			else
				speedMultiplier = 1.0f;

			// Dividing by timeScale cancels global time scaling, so spectators animate at
			// real-time speed: timeScale 0.5 gives speed 2. Bullet time then slows them to one
			// tenth of that.
			animator.speed = speedMultiplier / Time.timeScale;

		}
		
		// The random offset is drawn again on every frame, so the threshold changes each frame
		// rather than once per talk.
		if (animator != null && talkDirection != ETalkDirection.NONE && Time.time - lastTimeTalk >= baseTimeTalkDelay + Random.Range(-5f, 10f))
		{
			lastTimeTalk = Time.time;
			animator.ResetTrigger("talkLeft");
			animator.ResetTrigger("talkRight");
			animator.ResetTrigger("bored");
			animator.ResetTrigger("celebrate2");
			animator.ResetTrigger("celebrate");
			animator.ResetTrigger("boo");
			if (talkDirection == ETalkDirection.LEFT)
			{
				animator.SetTrigger("talkLeft");
			}
			else if (talkDirection == ETalkDirection.RIGHT)
			{
				animator.SetTrigger("talkRight");
			}
			else
			{
				// BOTH picks left or right with equal chance.
				if (Random.Range(0,2) == 0)
					animator.SetTrigger("talkLeft");
				else
					animator.SetTrigger("talkRight");
			}
		}
	}
	
	
	/// <summary>
	/// In three-point mode, scans every cart for the first airborne real ball. In other modes,
	/// scans the first Team1 player's balls. With no airborne ball, it looks at that player. If the
	/// player's ball array is null, lookTransform keeps its previous value.
	/// </summary>
	void AssignLookTransform()
	{
		//visualizamos a nuestro equipo en el 3pointer
		if (game.gameType == Game.GAME_TYPE.THREE_POINT)
		{
			bool ballfound = false;
			bool ended = false;
			for(int i=0;(i<Game.Instance.carts.Length && !ended);i++){
				for(int j=0;j<Game.Instance.carts[i].GetRealBalls().Count;j++){
					if(Game.Instance.carts[i].GetRealBalls()[j].bUpInTheAir){
						ballfound = true;
						currentBall = Game.Instance.carts[i].GetRealBalls()[j];
						lookTransform = Game.Instance.carts[i].GetRealBalls()[j].transform;
						ended=true;
						break;
					}
				}
				
			}
			if(!ballfound)
				lookTransform = Game.Instance.Team1[0].transform;
		}
		else
		{
			if (Game.Instance.Team1[0].getBalls() == null)
				return;
			
			bool ballfound=false;
			for(int i=0;i<Game.Instance.Team1[0].getBalls().Length;i++){
				if(Game.Instance.Team1[0].getBalls()[i].bUpInTheAir){
					ballfound=true;
					currentBall=Game.Instance.Team1[0].getBalls()[i];
					lookTransform = Game.Instance.Team1[0].getBalls()[i].transform;
					break;
				}
			}
			if(!ballfound)                      
				lookTransform = Game.Instance.Team1[0].transform;
		}
	}
	
	void OnPlayerFail()
	{
		// Cancelling first keeps at most one boo pending. Half of the fails schedule one after a 0
		// to 0.4 second delay.
		CancelInvoke("Boo");
		if (Random.Range(0,2) == 0)
			Invoke("Boo", Random.Range(0f, 0.4f));
	}
	
	void OnPlayerScored(int n)
	{
		CancelInvoke("Celebrate");
		// The chance to celebrate is 1 in |3 - n|, and Random.Range returns 0 when both bounds are
		// 0. So n = 0 gives 1 in 3, n = 1 gives 1 in 2, and n = 2, 3 or 4 always celebrates.
		if (Random.Range(0, Mathf.Abs(3 - n)) == 0)
			Invoke("Celebrate", Random.Range(0f, 0.6f));
	}
	
	void Boo()
	{
		animator.ResetTrigger("talkLeft");
		animator.ResetTrigger("talkRight");
		animator.ResetTrigger("bored");
		animator.ResetTrigger("celebrate2");
		animator.ResetTrigger("celebrate");
		animator.ResetTrigger("boo");
		// One boo in three; otherwise the bored reaction.
		if (Random.Range(0,3) == 0)
			animator.SetTrigger("boo");
		else
			animator.SetTrigger("bored");
	}
	
	void Hurray()
	{
		animator.ResetTrigger("talkLeft");
		animator.ResetTrigger("talkRight");
		animator.ResetTrigger("bored");
		animator.ResetTrigger("celebrate2");
		animator.ResetTrigger("celebrate");
		animator.ResetTrigger("boo");
		animator.SetTrigger("celebrate2");
	}
	
	void Celebrate()
	{
		animator.ResetTrigger("talkLeft");
		animator.ResetTrigger("talkRight");
		animator.ResetTrigger("bored");
		animator.ResetTrigger("celebrate2");
		animator.ResetTrigger("celebrate");
		animator.ResetTrigger("boo");
		animator.SetTrigger("celebrate");
	}
	
	// Controller para poder agregarle a los mionos el clip de sonido 'clap hands'
	public void ClapHands()
	{
		// Plays the clip loaded in Start at the spectator's position as a one-shot sound.
		AudioSource.PlayClipAtPoint(player_clap_hands, transform.position);
	}
}
