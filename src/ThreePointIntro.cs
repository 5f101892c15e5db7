/*
 * Prepares three-point mode. It initializes both teams with display names and zero score, then
 * loads the ball carts. Next it plays the intro camera and cutscene, whose completion enters
 * GS_3P_INGAME. A mouse release skips the intro as in the single-player intro: cancel both
 * cutscenes, snap the camera, send players to their starting spots, change state.
 */
using UnityEngine;

public class ThreePointIntro : BaseGameState {
	private CutSceneMaker cutscene;
	private Vector3 finalPosition;

	public ThreePointIntro(GameStateController sm) : base(sm) { }

	public override void OnEnterState() {
		Game.Instance.cameraController.InitiStates ();
	//Creamos un nuevo team al cual le damos los players instanciados y lo inicializamos.
		for(int i = 0; i < Game.Instance.Team1.Length; i++)
		{
			Game.Instance.Team1[i].Initialize(1, false);
			Game.Instance.Team1[i].name= "Player 1";
			Game.Instance.Team1[i].score = 0;
		}
		for(int i = 0; i < Game.Instance.Team2.Length; i++)
		{
			Game.Instance.Team2[i].Initialize(2, false);
			Game.Instance.Team2[i].name= "Player 2";
			Game.Instance.Team2[i].score = 0;
		}

		// With an attempt limit, the limit is clamped to 0..25 and divided by 5 per cart. For
		// example, 12 gives 2 balls each with the remainder dropped, and 30 gives 5. All carts are
		// emptied before any is refilled.
		if(Game.Instance.gameObjectives.objective.intents.type!=GameObjective.IntentsRestriction.EIntentsRestriction.NONE)
		{
			int maximoIntentos=Game.Instance.gameObjectives.objective.intents.intentsRestriction;
			maximoIntentos=Mathf.Clamp(maximoIntentos, 0, 25);
			int nBallsEachCart = maximoIntentos/5;
			
			for(int i=0;i<Game.Instance.carts.Length;i++)
			{
				Game.Instance.carts[i].RemoveBalls();
			}
			for(int i=0;i<Game.Instance.carts.Length;i++)
			{
				Game.Instance.carts[i].InitWithBalls(nBallsEachCart);
			}
		}
		else
		{
			// Without a limit, each cart gets 5 balls and no RemoveBalls call is made first.
			for(int i=0;i<Game.Instance.carts.Length;i++)
			{
				Game.Instance.carts[i].InitWithBalls(5);
			}
		}
		
		Game.Instance.cameraController.ChangeState (ECameraState.CS_3P_INTRO);
		finalPosition = Game.Instance.startingShoot1.transform.position;
		Game.Instance.cutscene1.Make3PCutsceneIntro(() => stateManager.ChangeState(EGameState.GS_3P_INGAME), finalPosition);
		
	}
	
	// Todo lo que se debe de ejecutar cuando el update del estado esta en un frame cualquiera
	public override void OnUpdate() {
		if(Game.Instance.isPaused)
			return;
		if(Input.GetMouseButtonUp(0))
		{
			Game.Instance.cutscene1.CancelCutscene();
			// Both cutscenes are cancelled even though only the first was started on entry.
			Game.Instance.cutscene2.CancelCutscene();
			Game.Instance.cameraController.immediateTransition=true;
			Game.Instance.cameraController.ChangeState (ECameraState.CS_GAME_SINGLEPLAYER);
			for(int i = 0; i < Game.Instance.Team1.Length; i++)
			{
				Game.Instance.Team1[i].GoTo(Game.Instance.startingShoot1.transform.position, true, false, false, Game.Instance.Team1[i].canasta.position);
			}
			
			for(int i = 0; i < Game.Instance.Team2.Length; i++)
			{
				Game.Instance.Team2[i].GoTo(Game.Instance.startingShoot2.transform.position, true, false, false,  Game.Instance.Team2[i].canasta.position);
				
			}
			stateManager.ChangeState(EGameState.GS_3P_INGAME);
		}
	}
	
	// Todo lo que tiene que ocurrir cuando finalice el estado
	public override void OnExitState() {
		
	}
	
	
	public override void OnGUIButtonPressed(string buttonNamePressed) { }
}
