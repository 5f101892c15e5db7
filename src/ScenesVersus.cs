using UnityEngine;

/// <summary>
/// The versus shooting scene: the shared match scene with the rival in Team2, the computer
/// playing the match's EnemyPlayer or the ghost that came with the match. Both stand on their
/// start spots while the versus intro plays.
/// </summary>
public static partial class Scenes {

	static void BuildVersus() {
		Game game = MatchScene(Game.GAME_TYPE.VS_COMPUTER_THROW);
		game.Team1[0].transform.position = game.startingShoot1.position;
		PlayerStateController rival = Shooter("Player2", game.startingShoot2.position, 3);
		game.Team2 = new PlayerStateController[] { rival };
		game.cutscene2 = rival.GetComponent<CutSceneMaker>();
	}
}
