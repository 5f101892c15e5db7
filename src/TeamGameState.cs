/*
 * Runs the team match loop: possessions, the 24-second clock, the 5-second penalty, delayed
 * possession switches, replays and the match end. Entry gives team 1 the first possession through
 * SetInitialState. That method resets the shared timers on Game.Instance, repositions players and
 * assigns attack and defense states. Each unpaused frame does one of four things: counts down a
 * pending switch, runs normal play, lets a click end a running replay, or, after the end, waits
 * for the ball to land before GS_TEAM_END.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TeamGameState : BaseGameState {
	private bool wantsReplay;
	/// <summary>
	/// Set by PlayerReplayDelayed and counted down only during normal play.
	/// </summary>
	private float timeUntilReplayStart;

	/// <summary>
	/// Remaining delay before a switch scheduled by SwithPossession(delay).
	/// </summary>
	private float countdownSwitchPossession;
	private bool switchPosessionDelayed;
	private AudioClip audio_end_possession;

	public TeamGameState(GameStateController sm) : base(sm) { 
		// Loaded once per state instance from a Resources path.
		audio_end_possession = (AudioClip)Resources.Load("Audios/final de possessio");
	}

	// Todo lo que tiene que ocurrir cuando empieza el estado
	public override void OnEnterState() 
	{ 
		if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE6_BOSS)
		{
			God.instance.tutorial.step=5;
			God.instance.tutorial.DoMagic();
		}
		// OnUpdate does nothing while start is false.
		start=true;
		Game.Instance.ball.mat1 = Game.Instance.matBall;
		Game.Instance.ball.renderer.material = Game.Instance.ball.mat1;

		switchPosessionDelayed = false;
		bEnd=false;
		wantsReplay=false;
		Game.Instance.replay.Init();
		// Must come after bEnd=false, because SetInitialState returns early when the match has
		// ended.
		SetInitialState(1);

		Game.Instance.canastaCheck.SetActive (true);

	}



	//Update correspondiente a los distintos players.
	void PlayersUpdate() {
		if( God.instance.tutorial.freeze)
			return;
		if(!bEnd)
		{
			for(int i = 0; i < Game.Instance.Team1.Length; i++)
			{
				Game.Instance.Team1[i].StepUpdate();
			}
			for(int i = 0; i < Game.Instance.Team2.Length; i++)
			{
				Game.Instance.Team2[i].StepUpdate();
			}
		}
		else
		{
			for(int i = 0; i < Game.Instance.Team1.Length; i++)
			{
				Game.Instance.Team1[i].EndGame();
			}
			for(int i = 0; i < Game.Instance.Team2.Length; i++)
			{
				Game.Instance.Team2[i].EndGame();
			}
		}
	}



	// Todo lo que se debe de ejecutar cuando el update del estado esta en un frame cualquiera
	public override void OnUpdate() 
	{
		if(Game.Instance.isPaused || !start)
			return;


		// When the countdown reaches zero, the switch happens and the rest of the frame is
		// skipped. While it is pending, the normal-play block below does not run, so players are
		// not stepped.
		if(switchPosessionDelayed && !bEnd)
		{
			countdownSwitchPossession-=Time.deltaTime;
			if(countdownSwitchPossession<=0f)
			{
				switchPosessionDelayed=false;
				SwithPossession();
				return;
			}
		}



		if(!Game.Instance.replay.isReplayOn && !bEnd && !switchPosessionDelayed)
		{
			//Update normal, no se ha llegado a la condicion de victoria o derrota.
			PlayersUpdate();
			
			//Revisar si se cumplen las condiciones de victoria o derrota.
			if(Game.Instance.gameObjectives!=null && Game.Instance.gameObjectives.CheckGameEnd(null))
			{
				switchPosessionDelayed=false;
				bEnd = true;
				for(int i = 0; i < Game.Instance.Team1.Length; i++)
				{
					Game.Instance.Team1[i].EndGame();
				}
				for(int i = 0; i < Game.Instance.Team2.Length; i++)
				{	
					Game.Instance.Team2[i].EndGame();
				}
				return;
			}
			
			//Cambio Posesion al dar 24 segundos
			if(Game.Instance.isCountingPosession)
			if(!(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE6_BOSS && !God.instance.tutorial.shouldCountTime1v1))
			{
				Game.Instance.possessionTime-= Time.deltaTime;
				Game.Instance.possessionTime=Mathf.Clamp(Game.Instance.possessionTime,0,24f);
			}
			
			// Expiry switches possession only if no shot was taken and someone holds the ball. If
			// the ball is in flight when the clock hits 0, nothing happens.
			if(Game.Instance.possessionTime<=0f)
			if(!Game.Instance.posessionShot)
			if(Game.Instance.IsAnyoneWithBall())
			{
				AudioSource.PlayClipAtPoint(audio_end_possession, Vector3.zero);

				Game.Instance.replay.StopRecording();

				for(int i = 0; i < Game.Instance.Team1.Length; i++)
					Game.Instance.Team1[i].ChangeState(EPlayerState.PS_IDLE_NO_BALL);
				for(int i = 0; i < Game.Instance.Team2.Length; i++)
					Game.Instance.Team2[i].ChangeState(EPlayerState.PS_IDLE_NO_BALL);
				// Players go idle now and the other team takes over 1.5 s later.
				SwithPossession(1.5f);
				return;
			}
			
			//Cambio posesion por Penalizacion de 5 segundos
			if(Game.Instance.isCountingPenaltyFiveSecond)
			if(!(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE6_BOSS && !God.instance.tutorial.shouldCountTime1v1))				
			{
				Game.Instance.penaltyFiveSecondsTime-= Time.deltaTime;
				Game.Instance.penaltyFiveSecondsTime=Mathf.Clamp(Game.Instance.penaltyFiveSecondsTime,0,5f);
			}
			// Unlike the 24-second rule, this does not require anyone to hold the ball.
			if(Game.Instance.penaltyFiveSecondsTime<=0f)
			if(!Game.Instance.posessionShot)
			{
				
				AudioSource.PlayClipAtPoint(audio_end_possession, Vector3.zero);

				Game.Instance.replay.StopRecording();

				for(int i = 0; i < Game.Instance.Team1.Length; i++)
					Game.Instance.Team1[i].setIdle();
				for(int i = 0; i < Game.Instance.Team2.Length; i++)
					Game.Instance.Team2[i].setIdle();
				
				SwithPossession(1.5f);
				return;
			}

			// The penalty count starts once a holder is neither bouncing nor has shot. It then
			// stays on until SetInitialState clears it.
			if(!Game.Instance.isCountingPenaltyFiveSecond)
			{
				PlayerStateController c = Game.Instance.GetPlayerWithBall();
				if(c!=null)
				{
					if(!c.playerIsBouncing && !Game.Instance.posessionShot)
						Game.Instance.isCountingPenaltyFiveSecond = true;
				}
			}
			
			// When the scheduled time passes, recording stops, the replay plays, and its
			// completion callback switches possession.
			if(wantsReplay)
			{
				timeUntilReplayStart-=Time.deltaTime;
				if(timeUntilReplayStart<=0f)
				{
					wantsReplay=false;
					Game.Instance.replay.StopRecording();
					Game.Instance.replay.PlayReplay( () => {
						switchPosessionDelayed=false;
						SwithPossession();
					});
				}
				

			}
			// Normal frames return here, so the end block below runs only after bEnd is set.
			return;
		}



		else if(Game.Instance.replay.isReplayOn)
		{
			// Cleared so a pending countdown cannot also switch when the replay ends.
			switchPosessionDelayed=false;
			if(Input.GetMouseButtonDown(0))
			{
				Game.Instance.replay.EndReplay();
				if(!bEnd)
					SwithPossession();
			}
		}

		// After the end, players keep updating until the game ball is no longer airborne.
		if(bEnd)
		{
			for(int i = 0; i < Game.Instance.Team1.Length; i++)
				Game.Instance.Team1[i].StepUpdate();
			for(int i = 0; i < Game.Instance.Team2.Length; i++)
				Game.Instance.Team2[i].StepUpdate();

			bool bAllBallsStop = true;
			if(Game.Instance.ball.bUpInTheAir)
			{
				bAllBallsStop = false;

			}
			if(bAllBallsStop)
			{
				stateManager.ChangeState(EGameState.GS_TEAM_END);
			}
		}



	}
	
	// Todo lo que tiene que ocurrir cuando finalice el estado
	public override void OnExitState() 
	{

	}

	
	/// <summary>
	/// A negative delay, the default, switches now: teamAttacking 1 becomes 2 and any other value
	/// becomes 1. A delay of zero or more only schedules the switch.
	/// </summary>
	public void SwithPossession(float delay=-1f)
	{
		if(delay<0f)
		{
			int teamAttacker;
			if(Game.Instance.teamAttacking==1)
			{
				teamAttacker=2;
			}else
			{
				teamAttacker=1;
			}
			SetInitialState(teamAttacker);
		}else
		{
			countdownSwitchPossession=delay;
			switchPosessionDelayed=true;
		}
		
	}
	public void SetInitialState(int teamAttack)
	{
		// No new possession is set up after the match has ended.
		if(bEnd)
			return;
		Game.Instance.teamAttacking=teamAttack;
		Game.Instance.possessionScored=false;
		Game.Instance.possessionTime=24f;
		Game.Instance.penaltyFiveSecondsTime=5f;
		Game.Instance.posessionShot=false;
		// Both counters stay off after a reset until something sets them again.
		Game.Instance.isCountingPosession = false;
		Game.Instance.isCountingPenaltyFiveSecond = false;

		foreach(var d in Game.Instance.Team1) d.input.Reset();
		foreach(var d in Game.Instance.Team2) d.input.Reset();

		// Runs after teamAttacking is set above, since positions are chosen from it.
		RepositionPlayers();

		// Only the first attacker gets the ball. Each defender i marks attacker i, so the
		// attacking team needs at least as many players as the defending one.
		if(teamAttack==1)
		{
			for(int i=0;i<Game.Instance.Team1.Length;i++)
			{
				Game.Instance.Team1[i].newPossession=true;
				Game.Instance.Team1[i].instantTransition = true;
				if(i==0)
				{
					Game.Instance.Team1[i].ChangeState(EPlayerState.PS_TEAM_INTRO_ATTACK);
					Game.Instance.Team1[i].GiveBall(Game.Instance.ball);
					Game.Instance.Team1[i].hasBall = true;
					
				}
			}
			for(int i=0;i<Game.Instance.Team2.Length;i++)
			{
				
				Game.Instance.Team2[i].playerDefending=Game.Instance.Team1[i];
				Game.Instance.Team2[i].instantTransition = true;
				Game.Instance.Team2[i].hasBall = false;
				if(i==0)
				{
					Game.Instance.Team2[i].ChangeState(EPlayerState.PS_TEAM_INTRO_DEFENSE);
				}else
				{
					Game.Instance.Team2[i].ChangeState(EPlayerState.PS_COVERING);
				}
			}
			// The camera snaps to the intro view instead of blending.
			Game.Instance.cameraController.immediateTransition=true;
			Game.Instance.cameraController.ChangeState(ECameraState.CS_TEAM_INTRO_ATTACK);
		}
		else
		{
			for(int i=0;i<Game.Instance.Team2.Length;i++)
			{
				Game.Instance.Team2[i].newPossession=true;
				Game.Instance.Team2[i].instantTransition = true;
				// As on team 1, only the first player holds the ball.
				Game.Instance.Team2[i].hasBall = i == 0;
				if(i==0){
					Game.Instance.Team2[i].ChangeState(EPlayerState.PS_TEAM_INTRO_ATTACK);
					Game.Instance.Team2[i].GiveBall(Game.Instance.ball);
				}
			}
			for(int i=0;i<Game.Instance.Team1.Length;i++)
			{
				Game.Instance.Team1[i].playerDefending=Game.Instance.Team2[i];
				Game.Instance.Team1[i].instantTransition = true;
				Game.Instance.Team1[i].hasBall = false;
				if(i==0)
				{
					Game.Instance.Team1[i].ChangeState(EPlayerState.PS_TEAM_INTRO_DEFENSE);
				}else
				{
					Game.Instance.Team1[i].ChangeState(EPlayerState.PS_COVERING);
				}
			}
			Game.Instance.cameraController.immediateTransition=true;
			Game.Instance.cameraController.ChangeState(ECameraState.CS_TEAM_INTRO_DEFENSE);
		}

	}

	/// <summary>
	/// Schedules a replay sec seconds from now; the countdown runs only during normal play.
	/// </summary>
	public void PlayerReplayDelayed(float sec)
	{
		wantsReplay=true;
		timeUntilReplayStart=sec;
	}
	/// <summary>
	/// Collects positions flagged initialAttacker in array order, and attackers take them in that
	/// order. Dequeue throws if there are fewer flagged positions than attackers.
	/// </summary>
	void RepositionPlayers()
	{
		Queue<PositionData> firstPositions = new Queue<PositionData>();
		for(int i=0;i<Game.Instance.positionsData.positions.Length;i++)
		{
			if(Game.Instance.positionsData.positions[i].initialAttacker)
			{
				firstPositions.Enqueue(Game.Instance.positionsData.positions[i]);
			}
		}	
		if(Game.Instance.teamAttacking==1)
		{
			for(int i=0;i<Game.Instance.Team1.Length;i++)
			{
				Game.Instance.Team1[i].SetToPosition(firstPositions.Dequeue());
			}	
			for(int i=0;i<Game.Instance.Team2.Length;i++)
			{
				// Defenders are placed after the attackers because each one uses its
				// index-matching attacker's currentPos.
				Game.Instance.Team2[i].SetToDefensePositionFromAttacker(Game.Instance.Team1[i].currentPos);
			}
		}
		else
		{
			for(int i=0;i<Game.Instance.Team2.Length;i++)
			{
				Game.Instance.Team2[i].SetToPosition(firstPositions.Dequeue());
			}
			for(int i=0;i<Game.Instance.Team1.Length;i++)
			{
				Game.Instance.Team1[i].SetToDefensePositionFromAttacker(Game.Instance.Team2[i].currentPos);
			}
		}
		firstPositions = null;

	}

}
