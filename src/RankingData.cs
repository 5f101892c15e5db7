/*
 * Holds one ranking result: a user list, positions, a score, error fields and versus-match
 * details.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingData{
	
	public List<UserRanking> ranking;
	public double pos;
	public double posGlobal;
	public double score;
	public string error;
	public string error_code;


	public MatchData vsMatchData;
	public int vsMatchIndex;

}
