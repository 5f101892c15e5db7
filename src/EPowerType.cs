/// <summary>
/// The six powers. The value is the index into PowerStateController.Powers, so 0..5 must stay in
/// this order. The second names are the ones the player states use for the same powers.
/// </summary>
public enum EPowerType
{
	P_RAMPAGE = 0,
	P_BULLETTIME = 1,
	P_FREE_THROW = 2,
	P_PRECISION = 3,
	P_BONUS_SCORE = 4,
	P_TELETRANSPORT = 5,

	P_WARRIOR = P_RAMPAGE,
	P_SET_TIME = P_BULLETTIME,
	P_BLESS = P_FREE_THROW,
	P_SPEED = P_TELETRANSPORT
}
