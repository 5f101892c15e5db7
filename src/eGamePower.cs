/// <summary>
/// Power names used by the spectators; each value is the index of that power in
/// PowerStateController.Powers. SUPER_DEFENSE is the bullet time that slows the whole court.
/// </summary>
public enum eGamePower
{
	SUPER_DEFENSE = (int)EPowerType.P_BULLETTIME
}
