using UnityEngine;

/// <summary>
/// Team intro with no cutscene: it sets up both teams and goes straight to the match.
/// </summary>
public class TeamIntroState : BaseGameState {
	private CutSceneMaker cutscene;
	private Vector3 finalPosition;
	public TeamIntroState(GameStateController sm) : base(sm) { }

	public override void OnEnterState() {

		if(cutscene == null)
			cutscene = GameObject.FindObjectOfType(typeof(CutSceneMaker)) as CutSceneMaker;

		Game.Instance.cameraController.InitiStates ();

		//Creamos un nuevo team al cual le damos los players instanciados y lo inicializamos.
		for(int i = 0; i < Game.Instance.Team1.Length; i++)
		{
			Game.Instance.Team1[i].Initialize(1, true);
			// Names restart from P1 in each team, so players on the two teams share names.
			Game.Instance.Team1[i].name=  "P"+(i+1);
			Game.Instance.Team1[i].team= 1;
			Game.Instance.Team1[i].score= 0;
		}
		for(int i = 0; i < Game.Instance.Team2.Length; i++)
		{
			Game.Instance.Team2[i].Initialize(2, true);
			Game.Instance.Team2[i].name= "P"+(i+1);
			Game.Instance.Team2[i].score= 0;
			Game.Instance.Team2[i].team=2;
		}

		Game.Instance.canastaCheck.SetActive (false);

		// The state changes inside OnEnterState, so this intro lasts no more than a frame.
		stateManager.ChangeState (EGameState.GS_TEAM_GAME);


	}

	// Todo lo que se debe de ejecutar cuando el update del estado esta en un frame cualquiera
	public override void OnUpdate() {
	}



}
