/// <summary>
/// One roulette prize: what it gives (coins, a clothing id, or consumable code 1..4), how many, and
/// the picture it shows (prizeTextures[textureNumber - 1]).
/// </summary>
public class PrizeRuleta {
	public enum PrizeType { SoftCur, HardCur, Clothing, Consumable }

	public PrizeType prizeType;
	public int value;
	public int quantity;
	public int textureNumber;

	public PrizeRuleta(PrizeType type, int value, int quantity, int textureNumber) {
		this.prizeType = type;
		this.value = value;
		this.quantity = quantity;
		this.textureNumber = textureNumber;
	}
}
