using System.Collections.Generic;

/// <summary>
/// One arcade world: its matches in order, and the scenery (Background, a LocationLoader.SCENE)
/// and menu look (GuiType) it is shown with.
/// </summary>
public class Campaign {
	public string Name;
	public List<Match> Matches;
	public int CampaignNumber;
	public int Background;
	public int GuiType;
}
