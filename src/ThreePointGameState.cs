/*
 * Runs the three-point contest each frame. During play it steps every player on both teams. It
 * ends the match when the objectives report an end or when no rack holds an active ball, and it
 * calls EndGame on each player as bEnd flips. After that, players keep stepping, and the state
 * moves to the three-point end state once no active rack ball is in the air. Nothing advances
 * while the game is paused, before start is set, or while the tutorial is frozen.
 */
using UnityEngine;

/// <summary>
/// Three-point contest: the game ends when the objectives say so or when no rack has any active
/// ball left.
/// </summary>
public class ThreePointGameState : BaseGameState {

	public ThreePointGameState(GameStateController sm) : base(sm) { }
	
	public override void OnEnterState() { 
		base.OnEnterState();
		
		bEnd = false;
		Game.Instance.replay.Init();
		for(int i = 0; i < Game.Instance.Team1.Length; i++)
		{
			Game.Instance.Team1[i].ChangeState(EPlayerState.PS_3P_WAIT_GRAB_BALL);
		}
		
		for(int i = 0; i < Game.Instance.Team2.Length; i++)
		{
			Game.Instance.Team2[i].ChangeState(EPlayerState.PS_3P_WAIT_GRAB_BALL);
		}

		Game.Instance.canastaCheck.SetActive (true);
		
	}
	
	
	
	public override void OnUpdate() {
		if(Game.Instance.isPaused || !start)
			return;
		
		if(God.instance.tutorial.freeze)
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
			
			// The objectives check runs before the rack check, and its return skips the rack check
			// on the frame the game ends.
			if(Game.Instance.gameObjectives!=null && Game.Instance.gameObjectives.CheckGameEnd(null))
			{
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
			
			
			//Revisar si todos los carritos estan sin balones
			bool allCartsEmpty = true;
			// An empty racks array leaves allCartsEmpty true, so the match ends on the first frame
			// of play.
			for(int i=0;i<Game.Instance.carts.Length;i++)
			{
				bool thisCartIsOn = false;
				for(int j=0;j<Game.Instance.carts[i].GetRealBalls().Count;j++)
				{
					// Only active balls count as left to shoot.
					if(Game.Instance.carts[i].GetRealBalls()[j].gameObject.activeSelf)
					{
						allCartsEmpty = false;
						thisCartIsOn=true;
						break;
					}
					
				}
			}
			
			if(allCartsEmpty)
			{
				bEnd = true;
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
		else
		{
			// Starts true, so having no racks, or no active ball in the air, moves to the end
			// state on this frame.
			bool bAllBallsStop = true;
			for(int i = 0; i < Game.Instance.Team1.Length; i++)
			{
				Game.Instance.Team1[i].StepUpdate();
			}
			
			for(int i = 0; i < Game.Instance.Team2.Length; i++)
			{
				Game.Instance.Team2[i].StepUpdate();
			}

			// After the end, the state waits until no active rack ball is still in the air,
			// leaving early on the first one found.
			for(int i=0;i<Game.Instance.carts.Length;i++)
			{
				bool thisCartIsOn = false;
				for(int j=0;j<Game.Instance.carts[i].GetRealBalls().Count;j++)
				{
					if(Game.Instance.carts[i].GetRealBalls()[j].gameObject.activeSelf)
					{
						if(Game.Instance.carts[i].GetRealBalls()[j].bUpInTheAir)
						{
							bAllBallsStop = false;
							thisCartIsOn=true;
							break;
						}
					}
					
				}
				if(thisCartIsOn)
					break;
			}

			if(bAllBallsStop)
			{
				stateManager.ChangeState(EGameState.GS_3P_END);
			}
		}
	}
	
	public override void OnExitState()
	{
		
	}
	
	
	public override void OnGUIButtonPressed(string buttonNamePressed) { }
}
