/// <summary>
/// Names the ball effects use for the power slots; each value is the index of that power in
/// PowerStateController.Powers.
/// </summary>
public static class PowerUpController
{
	public enum EPowerUp
	{
		RAMPAGE = (int)EPowerType.P_RAMPAGE,
		PRECISION = (int)EPowerType.P_PRECISION,
		NONET = (int)EPowerType.P_BONUS_SCORE
	}
}
