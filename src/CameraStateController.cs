/*
 * Runs the camera as a state machine. InitiStates builds one state object per ECameraState key,
 * ChangeState exits the current state and enters the new one, and LateUpdate ticks the active
 * state each frame unless the game is paused, when it also stops the camera animator. States keep
 * a reference back to the controller and move its transform, its animator or the separate rampage
 * camera, reading tuning values such as the offsets from it. InitiStates must run before
 * ChangeState or LateUpdate, since both depend on what it creates.
 */
using UnityEngine;
using System.Collections;

// class is a state machine for managing camera modes.
public class CameraStateController : MonoBehaviour
{
	// reference to the current state, to modify transition modes depending on state
	[HideInInspector] public BaseCameraState currentState;
	/// <summary>
	/// ChangeState works only for keys added to this table in InitiStates.
	/// </summary>
	Hashtable stateList;
	
	public ECameraState currentStateEnum;
	public ECameraState previousStateEnum;
	public ECameraState futureStateEnum;
	
	public ECameraState initialState;
	
	public Camera cRampage;
	public Camera cFirst;
	public Camera cSecond;
	public Camera cMiddle;
	public Camera cFourth;
	public Camera cLast;

	public static float yMax = 0;

	/// <summary>
	/// Distance behind the player, height and sideways shift that CameraSingleGameState uses for
	/// its target position.
	/// </summary>
	public float zRelOffset = 2.5f;
	public float xRelOffset = 0.0f;
	public float yRelOffset = 2.4f;

	public Transform dunkPosFromLeft;
	public Transform dunkPosFromRight;

	/// <summary>
	/// When set, CameraSingleGameState jumps straight to its target instead of easing in.
	/// </summary>
	public bool immediateTransition;
	
  	[HideInInspector] public Camera cCurrentTreePoint;
	[HideInInspector] public bool bCamera3PFollowPlayer;
	
	public Vector3 eulerOffset = new Vector3 (10, 0, 0);
	
	public static float y0;

	public void EventChangeToGameCamera ()
	{
		ChangeState(ECameraState.CS_GAME_SINGLEPLAYER);
	}
	
	private Animator animator;

	public void InitiStates ()
	{
		
		animator = GetComponent<Animator>();
			
		stateList = new Hashtable ();
		
		
		stateList.Add (ECameraState.CS_INTRO_SINGLEPLAYER, new CameraIntroSingleState (this));
		stateList.Add (ECameraState.CS_GAME_SINGLEPLAYER, new CameraSingleGameState (this));
		stateList.Add (ECameraState.CS_GAME_RAMPAGE, new CameraGameRampage (this));
		
		
		stateList.Add (ECameraState.CS_TEAM_ATTACK, new CameraTeamAttackState (this));
		stateList.Add (ECameraState.CS_TEAM_DEFENSE, new CameraTeamDefenseState (this));
		stateList.Add (ECameraState.CS_TEAM_DUNK, new CameraTeamDunkState(this));
		stateList.Add (ECameraState.CS_TEAM_REPLAY, new CameraTeamReplayState (this));
		stateList.Add (ECameraState.CS_TEAM_SHOOT, new CameraTeamShootingState (this));
		stateList.Add (ECameraState.CS_TEAM_INTRO_ATTACK, new CameraTeamStartAttackState (this));
		stateList.Add (ECameraState.CS_TEAM_INTRO_DEFENSE, new CameraTeamStartDefenseState (this));
		stateList.Add (ECameraState.CS_TEAM_BLOCK, new CameraTeamBlockState (this));

		
		stateList.Add (ECameraState.CS_3P_INTRO, new CameraIntro3PState (this));
		
		stateList.Add (ECameraState.CS_TEAM_END, new CameraEndVersus(this));
		stateList.Add (ECameraState.CS_3P_END, new CameraEnd3PState(this));

	}

	/// <summary>
	/// previousStateEnum takes the old value first, and futureStateEnum is set before OnExitState,
	/// so the leaving state can already read its target.
	/// </summary>
	public void ChangeState (ECameraState newState)
	{

		previousStateEnum = currentStateEnum;
		var debug = new System.Text.StringBuilder (string.Empty);
		debug.Append ("Changing Camera state from:" ).Append (previousStateEnum );
		debug.Append (" to: ").Append (newState );
		

		futureStateEnum = newState;

		if (currentState != null) {
			currentState.OnExitState ();
		}
		
		currentState = stateList [newState] as BaseCameraState;
		currentState.OnEnterState ();
		
		currentStateEnum = newState;
		
	}

	/// <summary>
	/// Pausing sets the animator speed to 0 and skips the state update; unpausing puts the speed
	/// back to 1.
	/// </summary>
	void LateUpdate ()
	{
        if (Game.Instance != null && Game.Instance.isPaused)
        {
			animator.speed = 0;
            return;
        }
		else {
			animator.speed = 1;
		}
		
		if (currentState != null) {
			currentState.OnUpdate ();
		}
	}
}

// base state class for states to inherit
public class BaseCameraState
{
	public CameraStateController cameraController;

	public BaseCameraState (CameraStateController sm)
	{
		cameraController = sm;
	}

	public virtual void OnUpdate ()
	{
		
	}

	// On Enter
	public virtual void OnEnterState ()
	{
		
	}

	// On Exit
	public virtual void OnExitState ()
	{
		
	}
}


public class CameraEnd3PState : BaseCameraState
{
	private Animator animator;
	
	public CameraEnd3PState(CameraStateController sm):base(sm) {}
	
	/// <summary>
	/// Turns the animator off so animation no longer drives the transform. It then sets the camera
	/// 1.9 below the basket and 2.5 out toward the player horizontally, looking at a point 1 above
	/// the player. With the basket at (0,3,0) and the player at (0,0,6), the camera lands at
	/// (0,1.1,2.5).
	/// </summary>
	public override void OnEnterState ()
	{
		animator = cameraController.gameObject.GetComponent<Animator> ();
		animator.enabled = false;
		
		Game.Instance.Team1[0].Restore3PCam();
		
		Vector3 tp = Game.Instance.Team1[0].transform.position - Game.Instance.canasta.position;
		tp.y = 0;
		cameraController.transform.position = Game.Instance.canasta.position - Vector3.up * 1.9f +  tp.normalized * 2.5f;
		cameraController.transform.LookAt(Game.Instance.Team1[0].transform.position + Vector3.up);
		
	}

}

public class CameraEndVersus : BaseCameraState
{
	
	public CameraEndVersus(CameraStateController c):base(c) {}
	
	public override void OnEnterState ()
	{
		base.OnEnterState ();	

		// Fixed pose at (-4, 1, 0), looking along +x.
		cameraController.transform.position = Vector3.zero - Vector3.right * 4 + Vector3.up * 1;
		cameraController.transform.rotation = Quaternion.LookRotation(Vector3.right);
		
	}

}

public class CameraGameRampage : BaseCameraState
{
	// programable values
	PlayerStateController player;

	public CameraGameRampage (CameraStateController sm) : base (sm)
	{
	}

	/// <summary>
	/// Caches Team1[0] on first entry, then switches rendering from the main camera to cRampage;
	/// OnExitState switches back.
	/// </summary>
	public override void OnEnterState ()
	{
		if (player == null) {
			player = Game.Instance.Team1 [0];
		}
		
		PositionCamera ();
		cameraController.cRampage.enabled = true;
		cameraController.camera.enabled = false;
	}


	public override void OnExitState ()
	{
		cameraController.cRampage.enabled = false;
		cameraController.camera.enabled = true;
	}



	public override void OnUpdate ()
	{
		PositionCamera ();
	}
	
	/// <summary>
	/// Puts cRampage 2 units past the basket, on the far side from the player and 1 unit lower,
	/// looking at a point 2.8 above the player.
	/// </summary>
	void PositionCamera ()
	{
		var pos_dir = player.canasta.position - player.transform.position;
		pos_dir.y = 0;
		pos_dir = pos_dir.normalized;

		Vector3 pos = player.canasta.position + pos_dir*2;
		pos.y--;
		cameraController.cRampage.transform.position = pos;
		
		cameraController.cRampage.transform.LookAt (player.transform.position + Vector3.up * 2.8f);
	}
}

public class CameraIntro3PState : BaseCameraState
{
	private Animator animator;
	
	public CameraIntro3PState(CameraStateController sm):base(sm){}
	
	public override void OnEnterState ()
	{
		animator = cameraController.gameObject.GetComponent<Animator> ();
		animator.enabled = true;
		animator.Play ("IntroCamera3P");
	}

	public override void OnExitState ()
	{
	}

	public override void OnUpdate ()
	{
		
	}
}

public class CameraIntroSingleState : BaseCameraState
{
	private Animator animator;
	
	public CameraIntroSingleState(CameraStateController sm):base(sm){}
	
	/// <summary>
	/// Only roulette and versus-computer games get an intro clip; other game types just enable the
	/// animator.
	/// </summary>
	public override void OnEnterState ()
	{
		animator = cameraController.gameObject.GetComponent<Animator> ();
		animator.enabled = true;
		
		if (Game.Instance.gameType == Game.GAME_TYPE.RULETA) {
			animator.Play ("IntroCamera");
		} else if (Game.Instance.gameType == Game.GAME_TYPE.VS_COMPUTER_THROW) {
			animator.Play ("IntroCameraVS");
		}
		
	}

	public override void OnExitState ()
	{
	}

	public override void OnUpdate ()
	{
		
	}
}
// ----------------------------------------------------------------
// have a point of reference above shooter point and on the canasta
// to always see ahead.
// keep up with his sight, above it and look ahead.
// when falling, lower his position and dinamically to adjust to the ball
// position

public class CameraSingleGameState : BaseCameraState
{
	// programable values
	PlayerStateController player;
	float initial_lerp;
	
	private Animator animator;
	public float timeToFollowPlayer3P;

	public CameraSingleGameState (CameraStateController sm) : base (sm)
	{
		
	}

	/// <summary>
	/// The value -1000 marks the three-point ball as not yet falling below the rim. virtualPosition
	/// starts at the camera, so easing begins from the current pose.
	/// </summary>
	public override void OnEnterState ()
	{
		timeToFollowPlayer3P = -1000.0f;
	
		if (player == null) {
			player = Game.Instance.Team1 [0];
		}
		
		virtualPosition = cameraController.transform.position;
		
		animator = cameraController.gameObject.GetComponent<Animator> ();
		animator.enabled = false;
		initial_lerp = 0.0f;
		Recalculate ();
	}

	Vector3 virtualPosition;
	
	public override void OnExitState ()
	{
		
	}

	/// <summary>
	/// Outside three-point games, or without a tree point camera, the camera follows the player
	/// through Recalculate. Otherwise the tree point camera turns toward the ball at rate 4 while
	/// the timer is still -1000. Once the ball falls more than 0.5 below the basket, the timer is
	/// held at 0.25 and the camera stays still. 0.25 s after that stops, bCamera3PFollowPlayer is
	/// set, which this state never clears, and the camera turns toward the player at rate 2.
	/// </summary>
	public override void OnUpdate ()
	{

		if (cameraController.cCurrentTreePoint == null || Game.Instance.gameType != Game.GAME_TYPE.THREE_POINT) {
			Recalculate ();
		} else {
			if (cameraController.cCurrentTreePoint != null && Game.Instance.gameType == Game.GAME_TYPE.THREE_POINT) {
				
				if ((Game.Instance.Team1 [0].ballShot.transform.position.y + 0.5f) < Game.Instance.canasta.transform.position.y) {
					if (Game.Instance.Team1 [0].ballShot.rigidbody.velocity.y < 0) {
						timeToFollowPlayer3P = 0.25f;
					}
				}

				if (timeToFollowPlayer3P > -1) {
					timeToFollowPlayer3P -= Time.deltaTime;
				}

				if (!cameraController.bCamera3PFollowPlayer && timeToFollowPlayer3P > -10 && timeToFollowPlayer3P <= 0) {
					cameraController.bCamera3PFollowPlayer = true;
				}
				
				if (timeToFollowPlayer3P < -10 || cameraController.bCamera3PFollowPlayer) {
					
					Vector3 v = (cameraController.bCamera3PFollowPlayer ? Game.Instance.Team1 [0].transform.position : Game.Instance.Team1 [0].ballShot.transform.position) - cameraController.cCurrentTreePoint.transform.position;
					Quaternion qLook = Quaternion.LookRotation (v.normalized);
					cameraController.cCurrentTreePoint.transform.rotation = Quaternion.Lerp (cameraController.cCurrentTreePoint.transform.rotation, qLook, Time.deltaTime * (cameraController.bCamera3PFollowPlayer ? 2f : 4f));
				}
			}
		}
		
	}
	
	/// <summary>
	/// The target is zRelOffset behind the player, on the horizontal line from the basket, at
	/// height yRelOffset and shifted sideways by xRelOffset; the view faces the basket, tilted by
	/// eulerOffset. With offsets 2.5, 2.4 and 0, a player 6 units from the basket gets a camera 8.5
	/// units out at height 2.4.
	/// </summary>
	void Recalculate ()
	{
		Vector3 pos = cameraController.transform.position;
		
		Vector3 relativeFromBasket = player.transform.position - player.canasta.position;
		
		relativeFromBasket.y = 0;
		relativeFromBasket = relativeFromBasket.normalized;
		
		var pos_dir = player.canasta.position - player.transform.position;
		pos_dir.y = 0;
		Vector3 side = -Vector3.Cross (pos_dir, Vector3.up);
		
		
		pos = (player.transform.position + relativeFromBasket * cameraController.zRelOffset);

		pos.y = cameraController.yRelOffset;
		pos += side * cameraController.xRelOffset;
		
		if (cameraController.immediateTransition) {
			initial_lerp = 1.0f;
		}
		
		// initial_lerp grows by TimeManagement.GetDT() on each call, and Lerp clamps its t at 1,
		// so once it reaches 1 the camera follows the target exactly.
		virtualPosition = Vector3.Lerp (virtualPosition, pos, initial_lerp);
		
		Quaternion q = Quaternion.LookRotation (pos_dir.normalized) * Quaternion.Euler (cameraController.eulerOffset);
		cameraController.transform.rotation = Quaternion.Lerp (cameraController.transform.rotation, q, initial_lerp);

		 
		// comprobar colisiones con la cámara.

		RaycastHit hit;
		Vector3 player_pos1 = Game.Instance.Team1[0].transform.position + Vector3.up;
		
		Vector3 vdir = virtualPosition - player_pos1;
		float d = vdir.magnitude;
		
		Vector3 real_pos = virtualPosition;

		// A ray from 1 unit above the player toward the target pulls the camera 0.8 short of
		// anything hit. With the target 5 away and a hit at 3, the camera moves to 2.2 from that
		// point, eased by GetDT() times 20; with no hit it snaps to the target.
		if (Physics.Raycast(player_pos1, vdir.normalized, out hit, d)) {
			float hit_d = hit.distance;
			
			real_pos = virtualPosition - vdir.normalized * (d - hit_d + 0.8f);

			cameraController.transform.position = Vector3.Lerp (cameraController.transform.position, real_pos, TimeManagement.GetDT () * 20);
		} else {
			cameraController.transform.position = real_pos;
		}

		initial_lerp += TimeManagement.GetDT () * 1;
		
		Mathf.Clamp (initial_lerp, 0, 1);
	}
}
