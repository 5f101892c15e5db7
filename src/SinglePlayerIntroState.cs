/*
 * Plays the intro before single-player or versus-throw play. Entry resets game time and camera
 * states, disables the basket check, and initializes both teams as P1/P2 with zero score. It then
 * starts the intro camera and cutscene, whose callback enters GS_SINGLEPLAYER_INGAME. A mouse
 * release skips the intro instead: both cutscenes are cancelled, the camera snaps to game view,
 * players are sent to their starting spots and the state changes directly.
 */
using UnityEngine;

public class SinglePlayerIntroState : BaseGameState {
	private CutSceneMaker cutscene;
	private Vector3 finalPosition;

	public SinglePlayerIntroState(GameStateController sm) : base(sm) { }

	public override void OnEnterState() {
		Game.Instance.gameTime = 0f;
		Game.Instance.cameraController.InitiStates ();

		Game.Instance.canastaCheck.SetActive(false);
		//Creamos un nuevo team al cual le damos los players instanciados y lo inicializamos.
		for(int i = 0; i < Game.Instance.Team1.Length; i++)
		{
			Game.Instance.Team1[i].Initialize(1, false);
			Game.Instance.Team1[i].name= "P1";
			Game.Instance.Team1[i].score = 0;
		}
		for(int i = 0; i < Game.Instance.Team2.Length; i++)
		{
			Game.Instance.Team2[i].Initialize(2, false);
			Game.Instance.Team2[i].name= "P2";
			Game.Instance.Team2[i].score = 0;
		}

		Game.Instance.cameraController.ChangeState (ECameraState.CS_INTRO_SINGLEPLAYER);
		// For any other game type no cutscene starts, so only a click leaves this state.
		if(Game.Instance.gameType == Game.GAME_TYPE.SINGLEPLAYER)
		{
			finalPosition = Game.Instance.startingShoot1.transform.position;
			Game.Instance.cutscene1.MakeCutsceneIntro(() => stateManager.ChangeState(EGameState.GS_SINGLEPLAYER_INGAME), finalPosition);
		}else if(Game.Instance.gameType == Game.GAME_TYPE.VS_COMPUTER_THROW)
		{
			// Both cutscenes play, but only the first one's completion changes state; the second
			// gets an empty callback so the change happens once.
			Game.Instance.cutscene1.MakeVsCutsceneIntro(() => stateManager.ChangeState(EGameState.GS_SINGLEPLAYER_INGAME));
			Game.Instance.cutscene2.MakeVsCutsceneIntro(() => {});
		}
	}

	// Todo lo que se debe de ejecutar cuando el update del estado esta en un frame cualquiera
	public override void OnUpdate() {
		if(Game.Instance.isPaused)
			return;
		if(Input.GetMouseButtonUp(0))
		{
			Game.Instance.cutscene1.CancelCutscene();
			Game.Instance.cutscene2.CancelCutscene();
			// Set before ChangeState so the camera jumps instead of blending.
			Game.Instance.cameraController.immediateTransition=true;
			Game.Instance.cameraController.ChangeState (ECameraState.CS_GAME_SINGLEPLAYER);
			for(int i = 0; i < Game.Instance.Team1.Length; i++)
			{
				// Each team is sent to its own starting shot spot, Team1 to startingShoot1 and
				// Team2 to startingShoot2.
				Game.Instance.Team1[i].GoTo(Game.Instance.startingShoot1.transform.position, true, false, false, Game.Instance.Team1[i].canasta.position);
				
			}
			
			for(int i = 0; i < Game.Instance.Team2.Length; i++)
			{
				Game.Instance.Team2[i].GoTo(Game.Instance.startingShoot2.transform.position, true, false, false,  Game.Instance.Team2[i].canasta.position);
				
			}
			stateManager.ChangeState(EGameState.GS_SINGLEPLAYER_INGAME);
		}
	}

	// Todo lo que tiene que ocurrir cuando finalice el estado
	public override void OnExitState() {

	}


	public override void OnGUIButtonPressed(string buttonNamePressed) { }
}
