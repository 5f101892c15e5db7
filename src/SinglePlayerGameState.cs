/*
 * Runs the shooting phase for single-player and versus modes. Each unpaused, started and unfrozen
 * frame adds to game time and steps every player, and EndGame is called once for each player whose
 * CheckEndGame reports true. Once all players have ended, players keep being stepped while their
 * balls are gathered. The state changes to GS_SINGLEPLAYER_END only when no active ball is still
 * in the air.
 */
using UnityEngine;
using System.Collections.Generic;

public class SinglePlayerGameState : BaseGameState {
	/// <summary>
	/// Reused buffer, rebuilt on every frame of the ending phase.
	/// </summary>
	List<Ball> balls;
	public SinglePlayerGameState(GameStateController sm) : base(sm) { }
	
	public override void OnEnterState() {
		base.OnEnterState();

		bEnd = false;
		Game.Instance.gameTime = 0f;
		balls = new List<Ball>();

		Game.Instance.replay.Init();
		// The tutorial's first match shows the swipe hint while the player waits to shoot (step 6).
		if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE1)
		{
			God.instance.tutorial.step = 6;
			God.instance.tutorial.DoMagic();
		}
		// In SINGLEPLAYER only the first Team1 player is set to wait. Every other game type sets
		// all players on both teams.
		if(Game.Instance.gameType == Game.GAME_TYPE.SINGLEPLAYER)
		{
			//Para el modo singleplayer, el estado inicial del Player 1 es esperando a tirar.
			Game.Instance.Team1[0].ChangeState(EPlayerState.PS_WAITING_TO_SHOOT);
		}
		else
		{//Modo Vs, ambos players en estado inicial de esperar a tirar.
			for(int i = 0; i < Game.Instance.Team1.Length; i++)
				Game.Instance.Team1[i].ChangeState(EPlayerState.PS_WAITING_TO_SHOOT);
			
			for(int j = 0; j < Game.Instance.Team2.Length; j++)
				Game.Instance.Team2[j].ChangeState(EPlayerState.PS_WAITING_TO_SHOOT);
		}
		
		// Re-enables the check that the intro states turn off.
		Game.Instance.canastaCheck.SetActive (true);

	}



	public override void OnUpdate() {
		if(Game.Instance.isPaused || !start)
			return;
		if(God.instance.tutorial.freeze)
			return;
		Game.Instance.gameTime+=Time.deltaTime;
		if (!bEnd)
		{
			for(int i = 0; i < Game.Instance.Team1.Length; i++)
			{
				Game.Instance.Team1[i].StepUpdate();
				// The end flag keeps EndGame from being called more than once per player.
				if(!Game.Instance.Team1[i].end && Game.Instance.Team1[i].CheckEndGame()){
					Game.Instance.Team1[i].EndGame();	
				}
			}
			
			for(int i = 0; i < Game.Instance.Team2.Length; i++)
			{
				Game.Instance.Team2[i].StepUpdate();
				if(!Game.Instance.Team2[i].end && Game.Instance.Team2[i].CheckEndGame()){
					Game.Instance.Team2[i].EndGame();
				}
			}
			
			// If both teams are empty, this stays true and the ending phase starts at once.
			bool bEndAllPlayers = true;
			for(int i = 0; i < Game.Instance.Team1.Length; i++)
			{
				if(!Game.Instance.Team1[i].end)
					bEndAllPlayers = false;
			}
			
			for(int i = 0; i < Game.Instance.Team2.Length; i++)
			{
				if(!Game.Instance.Team2[i].end)
					bEndAllPlayers = false;
			}
			
			if (bEndAllPlayers)
				bEnd = true;
		}
		else
		{
			for(int i = 0; i < Game.Instance.Team1.Length; i++)
				Game.Instance.Team1[i].StepUpdate();
			
			for(int i = 0; i < Game.Instance.Team2.Length; i++)
				Game.Instance.Team2[i].StepUpdate();
			
			
			// Cleared first so balls gathered on earlier frames are not counted twice.
			balls.Clear();
			for(int i = 0; i < Game.Instance.Team1.Length; i++)
			{
				// Each player's animator speed is forced back to normal while waiting for balls to
				// land.
				Game.Instance.Team1[i].animator.speed=1f;
				balls.AddRange(Game.Instance.Team1[i].getBalls());
			}
			
			for(int i = 0; i < Game.Instance.Team2.Length; i++)
			{
				Game.Instance.Team2[i].animator.speed=1f;
				balls.AddRange(Game.Instance.Team2[i].getBalls());
			}

			bool bAllBallsStop = true;
			for(int i=0;i<balls.Count;i++)
			{
				// Inactive balls are ignored. With no active airborne ball, including an empty
				// list, the state ends this frame.
				if(balls[i].gameObject.activeSelf && balls[i].bUpInTheAir)
				{
					bAllBallsStop = false;
					break;
				}
			}
			if(bAllBallsStop)
			{
				stateManager.ChangeState(EGameState.GS_SINGLEPLAYER_END);
			}
		}
	}

	// Todo lo que tiene que ocurrir cuando finalice el estado
	public override void OnExitState()
	{
		
	}
	

	public override void OnGUIButtonPressed(string buttonNamePressed) { }




}
