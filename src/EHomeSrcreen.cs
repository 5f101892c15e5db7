/// <summary>
/// The home-menu screens. Each value is also the "Screen" int parameter of the menu Animators
/// (body, footer and header): SetAnimatorInt.ChangeInt gets these numbers from the buttons, and
/// the "...In" states send them back through EventsUI.UpdateDataBody. 0 is the unset parameter.
/// </summary>
public enum EHomeSrcreen {
	HS_UNKNOWN = 0,
	HS_ARCADE = 1,
	HS_GLORY = 2,
	HS_PLAYER_SELECT = 3,
	HS_GLOBAL_EVENTS = 4,
	HS_MULTIPLAYER = 5,
	HS_TEAM_MANAGER = 6,
	HS_PLAYER_EDIT = 7,
	HS_PLAYER_POWER_UPS = 8,
	HS_PLAYER_DRAFT = 9,
	HS_LEGENDARY_DRAFT = 10,
	HS_DAILY_MISSIONS = 11,
	HS_MAIL = 12,
	HS_ACHIEVEMENTS = 13,
	HS_OPTIONS = 14,
	HS_CHARACTER_CREATION = 15,
	HS_MISSION_COMPLETE = 16
}
