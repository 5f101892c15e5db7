/*
 * Keeps a rolling buffer of the most recent physics steps (the ball's pose plus each player's pose
 * and layer-0 animation state) and plays it back slowed, interpolating between consecutive
 * snapshots. Init must run first, because it captures the normal fixed timestep and sizes every
 * per-step list from the current team lengths. While recording, FixedUpdate adds one snapshot per
 * unpaused physics step. PlayReplay hands control to Update, which drives the ball and players
 * from the buffer until it reaches an unrecorded slot or the buffer end; EndReplay then restores
 * time settings and the callback fires.
 */
using UnityEngine;
using System.Collections.Generic;

public class Replay : MonoBehaviour
{
	public void Init() {
		// Captured before any replay slows the timestep; calling Init during a replay would
		// capture the slowed value, which EndReplay would then restore.
		this.originalFixedDeltaTime = Time.fixedDeltaTime;

		this.isReplayOn = false;
		this.recording = false;
		// Buffer length in physics steps; for example, at a 0.02 s fixed step, 240 slots hold 4.8
		// seconds.
		this.iLength = 240;

		this.ball = new List<R_BALL>();
		for(int i = 0; i < this.iLength; i++)
			this.ball.Add (new R_BALL());	
		
		this.players = new List<List<R_PLAYER>>();
		for(int i = 0; i < this.iLength; i++) {
			// Each step's list is flat, with Team1 players first and Team2 players after them;
			// every loop over players relies on this order.
			this.players.Add(new List<R_PLAYER>(Game.Instance.Team1.Length + Game.Instance.Team2.Length));
			
			int indexTeam = 0;
			
			for(int x = 0; x < Game.Instance.Team1.Length; x++)
			{
				this.players[i].Add(new R_PLAYER(Vector3.zero, Quaternion.identity));
				indexTeam++;
			}
			
			for(int x = 0; x < Game.Instance.Team2.Length; x++)
			{
				this.players[i].Add(new R_PLAYER(Vector3.zero, Quaternion.identity));
				indexTeam++;
			}
		}
		
		// Starts at -1 so the first RecordFrame increments it to slot 0.
		this.currentRecordFrame = -1;
	}

	/// <summary>
	/// Clearing every ball slot's active flag makes playback stop at the first slot not written
	/// since this call; player slots keep their old data but are never reached past that point.
	/// </summary>
	public void StartRecording() {
		this.currentRecordFrame = -1;
	
		for(int i = 0; i < this.ball.Count; i++)
		{
			R_BALL b = this.ball[i];
			b.active = false;
			b.timeScale = TimeManagement.GetTimeScale();
			this.ball[i] = b;
		}

		this.recording = true;
	}
	
	public void StopRecording() {
		this.recording = false;
	}

	void FixedUpdate() {
		if(Game.Instance.isPaused)
			return;

		if(this.recording)
			RecordFrame();
	}

	/// <summary>
	/// Once the buffer is full, the oldest slot is dropped and a fresh one appended, so slots stay
	/// ordered oldest to newest. For example, the 241st call takes the index to 240, removes slot
	/// 0, appends a new slot, and writes into index 239.
	/// </summary>
	void RecordFrame() {
		this.currentRecordFrame++;
		
		if(this.currentRecordFrame >= this.iLength)
		{
			this.ball.RemoveAt(0);
			this.ball.Insert(this.iLength - 1, new R_BALL());
			
			this.players.RemoveAt(0);
			List<R_PLAYER> l = new List<R_PLAYER>();
			for(int i = 0; i < Game.Instance.Team1.Length + Game.Instance.Team2.Length; i++)
				l.Add(new R_PLAYER());
			this.players.Insert(this.iLength - 1, l);
			
			this.currentRecordFrame = this.iLength-1;
		}
		
		// R_BALL and R_PLAYER are structs, so each slot is copied out, edited, and written back;
		// editing the copy alone would not change the list.
		R_BALL newBall = this.ball[this.currentRecordFrame];
		newBall.position = Game.Instance.ball.rigidbody.position;
		newBall.rotation = Game.Instance.ball.rigidbody.rotation;
		newBall.active = true;
		newBall.timeScale = TimeManagement.GetTimeScale();
		this.ball[this.currentRecordFrame] = newBall;
		
		int indexTeam = 0;
		
		for(int i = 0; i < Game.Instance.Team1.Length; i++)
		{
			R_PLAYER newPlayer = this.players[this.currentRecordFrame][indexTeam];
			newPlayer.position = Game.Instance.Team1[i].transform.position;
			newPlayer.rotation = Game.Instance.Team1[i].transform.rotation;
			
			// Transition time is read only during a transition; otherwise the slot keeps whatever
			// value it held before.
			if(Game.Instance.Team1[i].animator.IsInTransition(0))
			{
				newPlayer.normalizedTimeCurrentTransition = Game.Instance.Team1[i].animator.GetAnimatorTransitionInfo(0).normalizedTime;
			}
			
			newPlayer.hashCurrentAnimation = Game.Instance.Team1[i].animator.GetCurrentAnimatorStateInfo(0).nameHash;	
			newPlayer.normalizedTimeCurrentAnimation = Game.Instance.Team1[i].animator.GetCurrentAnimatorStateInfo(0).normalizedTime;

			this.players[this.currentRecordFrame][indexTeam] = newPlayer;
	        indexTeam++;
		}
		
		for(int i = 0; i < Game.Instance.Team2.Length; i++)
		{
			R_PLAYER newPlayer = this.players[this.currentRecordFrame][indexTeam];
			newPlayer.position = Game.Instance.Team2[i].transform.position;
			newPlayer.rotation = Game.Instance.Team2[i].transform.rotation;
			newPlayer.hashCurrentAnimation = Game.Instance.Team2[i].animator.GetCurrentAnimatorStateInfo(0).nameHash;	
			newPlayer.normalizedTimeCurrentAnimation = Game.Instance.Team2[i].animator.GetCurrentAnimatorStateInfo(0).normalizedTime;

			this.players[this.currentRecordFrame][indexTeam] = newPlayer;
	        indexTeam++;
		}
	}

	/// <summary>
	/// Playback always starts at slot 0, the oldest recorded step.
	/// </summary>
	public void PlayReplay( OnCompleteReplay c ) {
		this.isReplayOn = true;
		this.callback = c;
		
		this.ballEntered = false;
		this.currentPlayFrame = 0;
		this.lastPlayFrame = 0;

		// Playback runs at this fraction of the recorded speed.
		this.timeScale = 0.85f;
		TimeManagement.SetTimeScale(0.85f);

		// Scales physics with the slower playback speed; for example, 0.02 × 0.85 gives a 0.017 s
		// step.
		Time.fixedDeltaTime = this.originalFixedDeltaTime * this.timeScale;

		// Kinematic with no interpolation, so physics neither moves the ball nor smooths it, and
		// transform writes show exactly.
		Game.Instance.ball.rigidbody.isKinematic = true;
		Game.Instance.ball.rigidbody.interpolation = RigidbodyInterpolation.None;
	}

	public void EndReplay() {
		this.isReplayOn = false;
		this.ballEntered = false;
		
		TimeManagement.SetTimeScale(1.0f);
		Time.fixedDeltaTime = this.originalFixedDeltaTime;
	}

	void Update() {
		if(Game.Instance.isPaused)
			return;

		if(this.isReplayOn) {
			// An inactive slot was not recorded since StartRecording; after recording 100 steps,
			// slots 0–99 play and slot 100 ends the replay.
			if(!this.ball[this.currentPlayFrame].active) {
				this.EndReplay();
				if(this.callback != null)
					this.callback();
				return;
			}

			// The first frame snaps poses and animator states exactly, with no blending, and then
			// switches the camera to its replay state.
			if(this.currentPlayFrame == 0) {
				Game.Instance.ball.transform.position = this.ball[this.currentPlayFrame].position;
				Game.Instance.ball.transform.rotation = this.ball[this.currentPlayFrame].rotation;

				int indexTeam = 0;
				
				for(int i = 0; i < Game.Instance.Team1.Length; i++)
				{
					Game.Instance.Team1[i].transform.position = this.players[this.currentPlayFrame][indexTeam].position;
					Game.Instance.Team1[i].transform.rotation = this.players[this.currentPlayFrame][indexTeam].rotation;
					Game.Instance.Team1[i].animator.Play(this.players[this.currentPlayFrame][indexTeam].hashCurrentAnimation, 0, this.players[this.currentPlayFrame][indexTeam].normalizedTimeCurrentAnimation);
					indexTeam++;
				}
				
				for(int i = 0; i < Game.Instance.Team2.Length; i++)
				{
					Game.Instance.Team2[i].transform.position = this.players[this.currentPlayFrame][indexTeam].position;
					Game.Instance.Team2[i].transform.rotation = this.players[this.currentPlayFrame][indexTeam].rotation;
					Game.Instance.Team2[i].animator.Play(this.players[this.currentPlayFrame][indexTeam].hashCurrentAnimation, 0, this.players[this.currentPlayFrame][indexTeam].normalizedTimeCurrentAnimation);
					indexTeam++;
				}

				this.lerp = 0.0f;

				this.lastPlayFrame = this.currentPlayFrame;
				this.currentPlayFrame++;
				
				if(this.currentPlayFrame == this.iLength)
				{
					this.EndReplay();
					if(this.callback != null)
						this.callback();					
				}

				Game.Instance.cameraController.ChangeState(ECameraState.CS_TEAM_REPLAY);
				
			} else {
				// Each recorded frame spans one physics step, so lerp advances by the real time
				// elapsed, slowed by timeScale, whatever the rendering frame rate.
				this.lerp += TimeManagement.GetDT() * this.timeScale / this.originalFixedDeltaTime;

				// Worked example: with a 0.016 s delta, a timeScale of 0.85 and a 0.02 s fixed
				// step, lerp grows by 0.68 per rendered frame.
				Game.Instance.ball.transform.position = Vector3.Lerp(this.ball[this.lastPlayFrame].position, this.ball[this.currentPlayFrame].position, this.lerp);
				Game.Instance.ball.transform.rotation = Quaternion.Lerp(this.ball[this.lastPlayFrame].rotation, this.ball[this.currentPlayFrame].rotation, this.lerp);
				
				int indexTeam = 0;
				
				for(int i = 0; i < Game.Instance.Team1.Length; i++)
				{
					Game.Instance.Team1[i].transform.position = Vector3.Lerp(this.players[this.lastPlayFrame][indexTeam].position, this.players[this.currentPlayFrame][indexTeam].position, this.lerp);
					Game.Instance.Team1[i].transform.rotation = Quaternion.Lerp(this.players[this.lastPlayFrame][indexTeam].rotation, this.players[this.currentPlayFrame][indexTeam].rotation, this.lerp);

					var currentHash = Game.Instance.Team1[i].animator.GetCurrentAnimatorStateInfo(0).nameHash;
					var nextHash = this.players[this.currentPlayFrame][indexTeam].hashCurrentAnimation;
					var normalizedCurrentTime = this.players[this.lastPlayFrame][indexTeam].normalizedTimeCurrentAnimation;
					var normalizedNextTime = this.players[this.currentPlayFrame][indexTeam].normalizedTimeCurrentAnimation;
					
					float newNormalTime;
					// A normalized time that stays the same or goes backward (for example 0.9 to
					// 0.1, a restart or a new state) jumps straight to the new value rather than
					// blending backward; 0.2 to 0.4 at a lerp of 0.5 gives 0.3.
					if(normalizedCurrentTime >= normalizedNextTime) {
						newNormalTime = normalizedNextTime;
					} else {
						newNormalTime = Mathf.Lerp(normalizedCurrentTime, normalizedNextTime, this.lerp);
					} 
					
					Game.Instance.Team1[i].animator.Play(nextHash, 0, newNormalTime);
					
					indexTeam++;
				}
				
				for(int i = 0; i < Game.Instance.Team2.Length; i++)
				{
					Game.Instance.Team2[i].transform.position = Vector3.Lerp(this.players[this.lastPlayFrame][indexTeam].position, this.players[this.currentPlayFrame][indexTeam].position, this.lerp);
					Game.Instance.Team2[i].transform.rotation = Quaternion.Lerp(this.players[this.lastPlayFrame][indexTeam].rotation, this.players[this.currentPlayFrame][indexTeam].rotation, this.lerp);
					
					var currentHash = Game.Instance.Team2[i].animator.GetCurrentAnimatorStateInfo(0).nameHash;
					var nextHash = this.players[this.currentPlayFrame][indexTeam].hashCurrentAnimation;
					var normalizedCurrentTime = this.players[this.lastPlayFrame][indexTeam].normalizedTimeCurrentAnimation;
					var normalizedNextTime = this.players[this.currentPlayFrame][indexTeam].normalizedTimeCurrentAnimation;
					
					float newNormalTime;
					if(normalizedCurrentTime >= normalizedNextTime) {
						newNormalTime = normalizedNextTime;
					} else {
						newNormalTime = Mathf.Lerp(normalizedCurrentTime, normalizedNextTime, this.lerp);
					} 
					
					Game.Instance.Team2[i].animator.Play(nextHash, 0, newNormalTime);
					
					indexTeam++;
				}

				// The overshoot carries into the next frames, so a slow rendering rate skips frames.
				while(this.lerp >= 1.0f && this.isReplayOn) {
					// For example, a lerp of 2.3 advances two frames and leaves 0.3. The
					// isReplayOn check stops the loop at the buffer end, so currentPlayFrame never
					// goes past iLength.
					this.lastPlayFrame = this.currentPlayFrame;
					this.currentPlayFrame++;

					this.lerp -= 1.0f;

					if(this.currentPlayFrame == this.iLength) {
						this.EndReplay();
						if(this.callback != null)
							this.callback();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Moves each element one place toward the front; the last element is left where it was, so it
	/// then appears twice.
	/// </summary>
	void ShiftArray<T>(T[] array)
	{
		for (int i = 1; i < array.Length; i++)
		{
			array[i - 1] = array[i];
		}
	}
	
	void ShiftArray<T>(T[][] array)
	{
		for (int i = 1; i < array.Length; i++)
		{
			array[i - 1] = array[i];
		}
	}

	/// <summary>
	/// One physics-step snapshot of the ball; active marks slots written since StartRecording.
	/// </summary>
	public struct R_BALL
	{
		public Vector3 position;
		public Quaternion rotation;
		public bool active;
		public float timeScale;
		
		public R_BALL(Vector3 p, Quaternion r)
		{
			this.position = p;
			this.rotation = r;
			this.active = false;
			this.timeScale = 1.0f;
		}
	}
	
	/// <summary>
	/// One physics-step snapshot of a player; the hash and normalized time are replayed through
	/// Animator.Play on layer 0.
	/// </summary>
	public struct R_PLAYER
	{
		public Vector3 position;
		public Quaternion rotation;
		public int hashCurrentAnimation;
		public float normalizedTimeCurrentAnimation;
		public float normalizedTimeCurrentTransition;
		public int transitionHash;

		public R_PLAYER(Vector3 p, Quaternion r)
		{
			this.position = p;
			this.rotation = r;
			this.normalizedTimeCurrentTransition = 0.0f;
			this.hashCurrentAnimation = 0;
			this.normalizedTimeCurrentAnimation = 0.0f;
			this.transitionHash = 0;
		}
	}
		
	public delegate void OnCompleteReplay();
	OnCompleteReplay callback = null;
	
	List<R_BALL> ball;
	/// <summary>
	/// The outer index is the recorded step, oldest first; the inner index is the player in
	/// Team1-then-Team2 order.
	/// </summary>
	List<List<R_PLAYER> > players;
	
	public bool isReplayOn;
	[HideInInspector] public bool ballEntered;
	
	private int currentRecordFrame;
	/// <summary>
	/// Playback blends from lastPlayFrame to currentPlayFrame; after the first frame they are
	/// always one apart.
	/// </summary>
	private int currentPlayFrame;
	private int lastPlayFrame;
	private int iLength;
	
	/// <summary>
	/// Fraction of the way from lastPlayFrame to currentPlayFrame; it may pass 1 before the advance
	/// loop in Update takes off the whole steps.
	/// </summary>
	private float lerp;
	private float timeScale;
	
	private bool recording;
	
	private float originalFixedDeltaTime;
}
