/// <summary>
/// States of the match flow; GameStateController maps each value to its BaseGameState.
/// </summary>
public enum EGameState
{
	// Solo and versus shooting contest
	GS_SINGLEPLAYER_INTRO,
	GS_SINGLEPLAYER_INGAME,
	GS_SINGLEPLAYER_END,
	// Three-point contest
	GS_3P_INTRO,
	GS_3P_INGAME,
	GS_3P_END,
	// One on one
	GS_TEAM_INTRO,
	GS_TEAM_GAME,
	GS_TEAM_END,
	// Roulette
	GS_RULETA_GAME
}
