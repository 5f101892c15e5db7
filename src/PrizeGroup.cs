using System.Collections.Generic;

/// <summary>
/// Roulette prizes sharing one band of the draw; percentage is the band's width.
/// </summary>
public class PrizeGroup {
	public string label;
	public float percentage;
	public List<PrizeRuleta> prizes;

	public PrizeGroup(string label, float percentage) {
		this.label = label;
		this.percentage = percentage;
	}
}
