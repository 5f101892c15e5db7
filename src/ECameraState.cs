/// <summary>
/// Camera modes; CameraStateController.InitiStates registers a BaseCameraState for each.
/// </summary>
public enum ECameraState
{
	CS_INTRO_SINGLEPLAYER,
	CS_GAME_SINGLEPLAYER,
	CS_GAME_RAMPAGE,
	CS_TEAM_INTRO_ATTACK,
	CS_TEAM_INTRO_DEFENSE,
	CS_TEAM_ATTACK,
	CS_TEAM_DEFENSE,
	CS_TEAM_SHOOT,
	CS_TEAM_BLOCK,
	CS_TEAM_DUNK,
	CS_TEAM_REPLAY,
	CS_TEAM_END,
	CS_3P_INTRO,
	CS_3P_END
}
