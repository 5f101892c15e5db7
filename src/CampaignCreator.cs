using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gives the arcade campaigns God starts with when none are saved: those OldCampaignCreator builds.
/// </summary>
public class CampaignCreator : MonoBehaviour {

	public List<Campaign> parseCampaigns() {
		return new List<Campaign>(OldCampaignCreator.createArcade());
	}
}
