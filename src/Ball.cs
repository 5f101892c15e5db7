/*
 * Runs one basketball through a shot: Reset arms it before each throw, Update releases it, nudges
 * it, plays floor sounds for a carried ball and sets the power visuals, and the collision
 * callbacks play contact sounds and judge the shot. The flags neta, bActive, oneTimeBloc and
 * bounces are set by Reset and are then changed only by collisions during the flight. Pausing goes
 * through OnPause and OnResum, which freeze the rigidbody and later restore its state. Reset also
 * adds the ball to the game's pausable list, at most once.
 */
using UnityEngine;
using Facebook;

public class Ball : 
    MonoBehaviour, IPause
{

	/// <summary>
	/// True from Reset until the first floor contact outside team mode; while it is true, a floor
	/// contact counts as a miss.
	/// </summary>
	public bool bActive;
	public int points;
	/// <summary>
	/// Outside replays, this is cleared by rim or board contact, by a block, or by a floor contact
	/// counted as a miss, so it stays true only for a shot that met none of them.
	/// </summary>
	public bool neta;
    public bool touchedBoard;
	
	public bool bUpInTheAir;
	
	public bool bShouldGivePowerup;
	
	public PlayerStateController playerShot;
	/// <summary>
	/// Reset reads this without a null check, so it must be assigned before Reset runs.
	/// </summary>
	public PlayerStateController player;
	
	public int shotId;
	
	/// <summary>
	/// Reset sets this to 1; any value above 1.01 makes Update switch to the bonus material.
	/// </summary>
	public float multPower;
	public GameObject fxFire;
	public GameObject fxBonus;
	public GameObject fxPrec;
	public GameObject fxRampage;
	
	public Material mat1;
	public Material matBonus;

	private AudioClip audio_floor_bounce;
	private AudioClip audio_aro_bounce;
	private AudioClip audio_tablero_bounce;
	private AudioClip audio_canasta_bounce;
	private AudioClip audio_player_bounce;
	private AudioClip audio_fire_ball;
    private AudioClip audio_aro_mate;

	private bool oneTimeBloc;

	
	/// <summary>
	/// Keeps the inspector material from Awake, before Reset swaps mat1 for the game's ball
	/// material.
	/// </summary>
	[HideInInspector]
	public Material originalOrangeMat;

	void Awake()
	{
		originalOrangeMat = mat1;
		
		if(Game.isParket()){
			audio_floor_bounce = (AudioClip)Resources.Load ("Audios/rebot pilota_terra parket");	
		}else{
			audio_floor_bounce = (AudioClip)Resources.Load ("Audios/rebot pilota_terra ciment");
		}
		
		audio_aro_bounce = (AudioClip)Resources.Load ("Audios/rebot pilota_aro");
		audio_tablero_bounce = (AudioClip)Resources.Load ("Audios/rebot pilota_tabler");
		audio_canasta_bounce = (AudioClip)Resources.Load ("Audios/pilota_entra a l aro");
		audio_player_bounce = (AudioClip)Resources.Load ("Audios/rebot player tap");

		audio_fire_ball = (AudioClip)Resources.Load ("Audios/pilota de foc_foc");

        audio_aro_mate = (AudioClip)Resources.Load("Audios/aro_mate");
	}

	private float timeOut;
	private int bounces;

	private bool has_bounced;
	private bool fire_started;

	/// <summary>
	/// down_bounce and up_bounce give a kinematic ball one floor sound per drop: the sound plays
	/// below 0.2 and is rearmed only above 0.5.
	/// </summary>
	private float down_bounce = 0.2f;
	private float up_bounce = 0.5f;

	void Update()
	{
		// In one-on-one team replays, the camera stops tracking the ball within 0.8 units of the
		// basket check and tracks it again beyond that, checked every frame.
		if (Game.Instance.gameType == Game.GAME_TYPE.TEAM_ONE_VS_ONE) {
			float d1 = Vector3.Distance(transform.position, Game.Instance.canastaCheck.transform.position);
			
			if(d1 < 0.8f){
				if(Game.Instance.replay != null && Game.Instance.replay.isReplayOn && Game.Instance.cameraController.currentState is CameraTeamReplayState){
					(Game.Instance.cameraController.currentState as CameraTeamReplayState).StopLookingAtBall(0.0f);
				}
			}else{
				if(Game.Instance.replay != null && Game.Instance.replay.isReplayOn && Game.Instance.cameraController.currentState is CameraTeamReplayState){
					(Game.Instance.cameraController.currentState as CameraTeamReplayState).LookAtBall();
				}
			}
		}

		// A kinematic ball with no parent is handed back to physics, but not while paused, when
		// OnPause must keep it frozen.
		if (rigidbody.isKinematic && !Game.Instance.isPaused && transform.parent == null && rigidbody.isKinematic)
		{
			rigidbody.isKinematic = false;
		}

		if (!Game.Instance.isPaused && !rigidbody.isKinematic) {
			
			// Reset leaves the timer at -10. The first slow frame near the basket sets it to 3,
			// and it counts down only while the ball stays slow and close. At zero it grants the
			// achievement and parks at -2, which matches neither branch, so the award fires at
			// most once per Reset.
			if (rigidbody.velocity.magnitude < 0.1f && Vector3.Distance(transform.position, Game.Instance.canasta.position) < 1.0f) {
				
				if (timeQuietBall < -5.0f) {
					timeQuietBall = 3f;
				} else if (timeQuietBall > -1f) {
					timeQuietBall -= Time.deltaTime;
					if ( timeQuietBall <= 0.0f ) {
						God.logros.CompletarLogro(Logros.QuietBall);		
						timeQuietBall = -2f;
					}
				}

			}

		}

		if (!fire_started && bShouldGivePowerup) {
			AudioSource.PlayClipAtPoint (audio_fire_ball, transform.position);
			fire_started = true;
		}
		
		// Every 10 seconds of non-kinematic time, the ball gets an upward force of 100.
		if(!rigidbody.isKinematic){
		
			timeOut -= Time.deltaTime;
			
			if(timeOut <= 0){
				
				timeOut = 10.0f;
				
				rigidbody.AddForce(Vector3.up * 100f);
			}
			
		}

		// check for bounce
		if (rigidbody.isKinematic) {
			if (has_bounced) {
				if (transform.position.y > up_bounce) {
					has_bounced = false;
				}
			} else {
				if (transform.position.y < down_bounce) {
					AudioSource.PlayClipAtPoint (audio_floor_bounce, transform.position);
					has_bounced = true;
				}
			}
		}
		
		// Three-point and one-on-one team games skip the power visuals below.
		if (Game.Instance.gameType == Game.GAME_TYPE.THREE_POINT || Game.Instance.gameType == Game.GAME_TYPE.TEAM_ONE_VS_ONE) {
			return;
		}
		
		PlayerStateController v_psc = null;
		
		if(player!=null){
			v_psc = player;
		}else if(playerShot!=null){
			v_psc = playerShot;
		}
		
		if (v_psc == null) {
			return;
		}

		// The overlay effects are switched on here but never off, and only while the fire effect
		// is off; Reset or RemovePowerEffect turns them off.
		if (v_psc.powerController.Powers [(int)EPowerType.P_BONUS_SCORE].IsActive || multPower > 1.01f) {
			if (!fxBonus.activeSelf && !fxFire.activeSelf) {
				fxBonus.SetActive(true);
			}			
			renderer.material = matBonus;
		} else {
			renderer.material = mat1;
		}

		if (v_psc.powerController.Powers [(int)EPowerType.P_PRECISION].IsActive && 
			!fxPrec.activeSelf && !fxFire.activeSelf) {
			fxPrec.SetActive(true);
		}
		
		if (v_psc.powerController.Powers [(int)EPowerType.P_RAMPAGE].IsActive && 
			!fxRampage.activeSelf && !fxFire.activeSelf) {
			fxRampage.SetActive(true);
		}
	}

	float timeQuietBall;


	/// <summary>
	/// Restores the shot state, makes the ball kinematic, clears the effects, then rolls whether
	/// this ball carries a power-up.
	/// </summary>
	public void Reset()
	{
		multPower = 1;
		timeQuietBall = -10;
		touchedBoard = false;

		fire_started = false;
		
		timeOut = 10f;
		mat1 = Game.Instance.matBall;
		rigidbody.isKinematic = true;
		collider.enabled = true;
		neta = true;
		playerShot = null;
		bActive = true;
		bUpInTheAir = false;
		oneTimeBloc = false;
		bounces = 0;
		bShouldGivePowerup = false;
		rigidbody.interpolation = RigidbodyInterpolation.None;
		
		// The roll needs a non-team player, a game other than three-point, a finished tutorial,
		// power-ups on, an unfilled ghost and a free slot. Random.Range on ints excludes the top
		// value, so the chance is 1 in 20 with rampage active and 1 in 4 otherwise.
		if (!player.bTeamMode && Game.Instance.gameType != Game.GAME_TYPE.THREE_POINT){
			if(player.ghost!=null){
				if(!player.ghost.isFilled && Game.Instance.powerUpsEnabled && God.instance.tutorial.status == Tutorial.ETutorialState.T_FINISHED && player.powerController.IsThereFreeSlot()){
					
					if (player.powerController.Powers [(int)EPowerType.P_RAMPAGE].IsActive){
						if (Random.Range (0, 20) == 0) {
							bShouldGivePowerup = true;
						}
					}else{
						if (Random.Range (0, 4) == 0) {
							bShouldGivePowerup = true;
						}
					}
				}
			}
		}
		
		if (fxFire) {
			fxFire.SetActive (false);
		}
		
		if (fxBonus) {
			fxBonus.SetActive (false);
		}
		
		if (fxPrec) {
			fxPrec.SetActive (false);
		}
		
		if (fxRampage) {
			fxRampage.SetActive (false);
		}
		
		// Roulette shows fire on every ball but never adds to numberFireBalls; in other modes only
		// a winning roll does both.
		if (bShouldGivePowerup && Game.Instance.gameType != Game.GAME_TYPE.RULETA) {
			player.numberFireBalls++;
		}
		
		if (bShouldGivePowerup || Game.Instance.gameType == Game.GAME_TYPE.RULETA) {
			if (fxFire) {
				fxFire.SetActive (true);
			}
		}
		
		if (!Game.Instance.pausableObjects.Contains (this)) {
			Game.Instance.pausableObjects.Add (this);
		}
	}

	public void RemovePowerEffect()
	{
		if (fxFire) {
			fxFire.SetActive (false);
		}

		if (fxBonus) {
			fxBonus.SetActive (false);
		}

		if (fxPrec) {
			fxPrec.SetActive (false);
		}

		if (fxRampage) {
			fxRampage.SetActive (false);
		}
	}
	
	/// <summary>
	/// The check is a substring match, so a collider name that contains several keys plays several
	/// clips.
	/// </summary>
	void playAudio(string name, string check, AudioClip audio)
	{
		if (name.Contains (check) && audio != null) {
			AudioSource.PlayClipAtPoint (audio, transform.position);	
		}
	}
	
	/// <summary>
	/// During a replay, reaching the basket check while the shooter's animation is tagged as a dunk
	/// plays the dunk sound and restarts the rim animation. playerShot is read without a check
	/// here, so it must be set.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "canastaCheck") {

			if(Game.Instance.replay != null && Game.Instance.replay.isReplayOn){

				if(playerShot.animator.GetCurrentAnimatorStateInfo(0).IsTag("dunk"))
				{
					
					AudioSource.PlayClipAtPoint(audio_aro_mate, transform.position);		
					Game.Instance.animatorAro.Play("movedunk",0,0);
					
				}
			}

		}
	}

	void OnCollisionEnter(Collision other)
	{
		if (other == null || other.gameObject == false || other.collider == null) {
			return;
		}

        if (other.gameObject.tag == "tablero")
        {
            touchedBoard = true;
        }
		
		playAudio (other.collider.name, "Court", audio_floor_bounce);
		playAudio (other.collider.name, "floor", audio_floor_bounce);
		
		playAudio (other.collider.name, "aro", audio_aro_bounce);
		playAudio (other.collider.name, "tablerocollider", audio_tablero_bounce);
		
		playAudio (other.collider.name, "Player", audio_player_bounce);
		playAudio (other.collider.name, "HandsCollider", audio_player_bounce);
		
		// Sounds play in replays too, but this return keeps replays from changing the shot state.
		if (Game.Instance.replay != null && Game.Instance.replay.isReplayOn) {
			return;
		}

		if (playerShot != null){

			// A hand contact blocks the shot once per Reset. Streaks and multiplier are reset,
			// then the ball is pushed back by 50 and to a random side by 60, loses its vertical
			// speed and gets a lift of 40.
			if (!oneTimeBloc && other.gameObject.name == "HandsCollider") {
				playerShot.didError = true;
				oneTimeBloc = true;
				neta = false;
				playerShot.mumberConsecutiveClean = 0;
				playerShot.numberConsecutiveShots = 0;
				playerShot.numberPointsConsecutive = 0;
				playerShot.multiplier = 1;

				// bounce the ball
				
				if (rigidbody != null) {
					rigidbody.AddForce (-playerShot.transform.forward * 50 + (Random.Range (0, 2) == 0 ? 1 : -1) *playerShot.transform.right * 60);
					Vector3 v = rigidbody.velocity;
					v.y = 0;
					rigidbody.velocity = v;
					rigidbody.AddForce (Vector3.up * 40);
				}
				
				if (Game.Instance.cameraController.currentState is CameraTeamShootingState) {
					(Game.Instance.cameraController.currentState as CameraTeamShootingState).Block();
				}
				
			}
		}
				
		if (other.collider.name.Contains ("aro") || other.collider.name.Contains ("tablerocollider")) {
			neta = false;
		}
		
		if (playerShot != null) {
			// The first floor contact while bActive calls ShotFail. Outside team mode bActive is
			// cleared right after, so the same check in the next block does not call it twice.
			if (other.collider.name.Contains ("Court") || other.collider.name.Contains("floor")) {
				if (bActive) {
					playerShot.didError = true;
					neta = false;
					playerShot.multiplier = 1;
					playerShot.mumberConsecutiveClean = 0;
					playerShot.numberConsecutiveShots = 0;
					playerShot.numberPointsConsecutive = 0;
					playerShot.ShotFail ();
				}
				
				if (!playerShot.bTeamMode) {
					
					RemovePowerEffect ();
				
					bActive = false;
				}
				
				// The second floor contact stops replay recording and, outside team mode, hides
				// the ball.
				bounces++;
				
				if (bounces == 2 && Game.Instance.replay != null) {
					Game.Instance.replay.StopRecording ();
				}
				
				bUpInTheAir = false;
			}
		}

		if (playerShot != null && playerShot.bTeamMode == false) {

			if ( other.collider.name.Contains ("Court") || other.collider.name.Contains("floor") ) {
				
				bUpInTheAir = false;
				if (bActive) {
					playerShot.didError = true;
					neta = false;
					playerShot.multiplier = 1;
					playerShot.mumberConsecutiveClean = 0;
					playerShot.numberConsecutiveShots = 0;
					playerShot.numberPointsConsecutive = 0;
					playerShot.ShotFail ();
				}
				
				if (bounces == 2) {
					gameObject.SetActive (false);
				}
			}

		}
	}
	
	/// <summary>
	/// OnResum restores the saved kinematic flag, and gives the velocity back only if the ball was
	/// non-kinematic before the pause.
	/// </summary>
	public void OnPause()
	{
		lastVelocity = rigidbody.velocity;
		wasKinematic = rigidbody.isKinematic;
		rigidbody.isKinematic = true;
	}
	
	bool wasKinematic;
	
	Vector3 lastVelocity;
	
	public void OnResum()
	{
		rigidbody.isKinematic = wasKinematic;
		
		if (!rigidbody.isKinematic){
			rigidbody.velocity = lastVelocity;
		}

	}
	
}
