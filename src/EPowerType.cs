/// <summary>
/// The six powers. The value is the index into PowerStateController.Powers, so 0..5 must stay in
/// this order.
/// </summary>
public enum EPowerType
{
	P_RAMPAGE = 0,
	P_BULLETTIME = 1,
	P_FREE_THROW = 2,
	P_PRECISION = 3,
	P_BONUS_SCORE = 4,
	P_TELETRANSPORT = 5
}
