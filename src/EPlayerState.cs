/// <summary>
/// States of the player state machine; PlayerStateController maps each value to its state class.
/// </summary>
public enum EPlayerState
{
    PS_NONE,
    // Shooting modes (single player, versus, three point, roulette)
    PS_WAITING_TO_SHOOT,
    PS_SHOOTING,
    PS_SHOOTING_WAIT,
    PS_RUNNING,
    PS_3P_WAIT_GRAB_BALL,
    PS_IDLE_NO_BALL,
    // One on one
    PS_TEAM_INTRO_ATTACK,
    PS_TEAM_INTRO_DEFENSE,
    PS_TEAM_IDLE_BOUNCING,
    PS_TEAM_MODE_IDLE_BALL,
    PS_TEAM_ANTICIPATE_LEFT,
    PS_TEAM_ANTICIPATE_RIGHT,
    PS_TEAM_MODE_GOTO_BASKET,
    PS_TEAM_FAINT,
    PS_TEAM_DUNK,
    PS_TEAM_MODE_FIGHT_FOR_BALL,
    PS_COVERING,
    PS_TEAM_HOLD,
    PS_TEAM_MODE_JUMP_BLOCK,
    PS_TEAM_MODE_HIT_AND_FALL,
    PS_TEAM_FALL,
    PS_TEAM_FALL_BACK,
    // End of the match
    PS_WIN_CELEBRATION,
    PS_LOOSE
}
