/*
 * Holds the shared table of six power-ups and draws a random one for a given rank. Ranks stack:
 * Bronze draws only from bronze entries, Silver from bronze and silver, and Gold from all. Any
 * power whose type appears in usedPowers is left out. getAllPowerUps hands back the same array, so
 * changes to its elements are seen by every caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PowerUpData{
	public static int numPower = -1;
	public static PowerUp[] powerUps = {
		new PowerUp(PowerUp.powerRank.Silver, "Teletransport", 1, new int[5], new float[]{4, 6, 8,10,12}, new float[]{4f,6f,8f,10f,12f}, EPowerType.P_TELETRANSPORT),
		new PowerUp(PowerUp.powerRank.Bronze, "Precision", 1, new int[5], new float[]{5, 6, 6,7,7}, new float[]{.8f,.6f,.4f,.2f,.1f}, EPowerType.P_PRECISION),
		new PowerUp(PowerUp.powerRank.Bronze, "Free Throw", 1, new int[5], new float[]{5, 7, 9,11,14}, new float[]{0f,0f,0f,0f,0f}, EPowerType.P_FREE_THROW),
		new PowerUp(PowerUp.powerRank.Bronze, "Bonus Points", 1, new int[5], new float[]{6,7,8,9,10}, new float[]{2, 3, 4, 5, 6}, EPowerType.P_BONUS_SCORE),
		new PowerUp(PowerUp.powerRank.Silver, "Bullet Time", 1, new int[5], new float[]{4,6,8,10,12}, new float[]{0f,0f,0f,0f,0f}, EPowerType.P_BULLETTIME),
		new PowerUp(PowerUp.powerRank.Gold, "Rampage", 1, new int[5], new float[]{2,3,4,5,6}, new float[]{0f,0f,0f,0f,0f}, EPowerType.P_RAMPAGE)
	};

	/// <summary>
	/// Returns null when every candidate has been used. Range with int bounds excludes the upper
	/// bound, so the index stays within the list.
	/// </summary>
	public static PowerUp getRandomPower(PowerUp.powerRank rank, PowerUp[] usedPowers = null){

		List<PowerUp> posiblePowers = getRandomPowerCandidates (rank, usedPowers);

		if (posiblePowers.Count == 0) {
			return null;
		}

		return posiblePowers [UnityEngine.Random.Range (0, posiblePowers.Count)];
		
	}

	public static List<PowerUp> getRandomPowerCandidates(PowerUp.powerRank rank, PowerUp[] usedPowers = null){
		List<PowerUp> raw = new List<PowerUp>();
		List<PowerUp> rawSilver = new List<PowerUp>();
		List<PowerUp> rawGold = new List<PowerUp>();
		List<PowerUp> candidatesPreUsed = new List<PowerUp>();

		foreach(PowerUp pu in powerUps)
		{
			if(pu.rank == PowerUp.powerRank.Bronze)
			{
				raw.Add(pu);
			}
			else if(pu.rank == PowerUp.powerRank.Silver)
			{
				rawSilver.Add(pu);
			}
			else if(pu.rank == PowerUp.powerRank.Gold)
			{
				rawGold.Add(pu);
			}
		}

		if(rank == PowerUp.powerRank.Bronze)
		{
			candidatesPreUsed.AddRange(raw);
		}
		else if(rank == PowerUp.powerRank.Silver)
		{
			candidatesPreUsed.AddRange(raw);
			candidatesPreUsed.AddRange(rawSilver);
		}
		else if(rank == PowerUp.powerRank.Gold)
		{
			candidatesPreUsed.AddRange(raw);
			candidatesPreUsed.AddRange(rawSilver);
			candidatesPreUsed.AddRange(rawGold);
		}
		
		// Matching is by powerType, and null entries are skipped. Example: rank Silver with
		// Precision used leaves Free Throw, Bonus Points, Teletransport and Bullet Time.
		if(usedPowers != null)
		{
			List<PowerUp> candidates = new List<PowerUp>();
			foreach(PowerUp pu in candidatesPreUsed)
			{
				bool notInArray = true;
				foreach(PowerUp used in usedPowers)
				{
					if(used != null && used.powerType == pu.powerType)
					{
						notInArray = false;
					}
				}
				if(notInArray){
					candidates.Add(pu);
				}
			}
			candidatesPreUsed = candidates;
		}

		return candidatesPreUsed;
	}

	public static PowerUp[] getAllPowerUps(){
		return powerUps;
	}
}
