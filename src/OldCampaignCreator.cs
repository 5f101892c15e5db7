/*
 * Builds two hard-coded arcade campaigns of five matches each. createArcade calls getCampaign0 and
 * getCampaign1, and each of those fills a five-slot match list by calling one getMatch method per
 * slot. Each getMatch method builds a fresh Match whose MatchData carries a match type, a
 * playground and a GameObjective. That objective has score, shots, time and intents parts, and
 * each match sets only some of them. After filling its list, a campaign sets every match's
 * GameType to Arcade. No state is shared; each call builds new objects, and mission numbers and
 * MatchIDs run from 0 to 9 in slot order across both campaigns.
 */
using UnityEngine;
using System.Collections.Generic;

public static class OldCampaignCreator {

	/// <summary>
	/// Returns an array of length 2 whose index equals each campaign's CampaignNumber, so
	/// campaigns[1] is the Playground 1 campaign.
	/// </summary>
	public static Campaign[] createArcade() {
		Campaign[] campaigns = new Campaign[2];


		campaigns [0] = new Campaign (); 
		campaigns [0] = getCampaign0();
		campaigns [1] = new Campaign (); 
		campaigns [1] = getCampaign1 ();

		return campaigns;
	}

	public static Campaign getCampaign0(){
		Campaign campaign = new Campaign ();
		campaign.Name = "Tutorial";
		// Seeding the list with a five-element null array gives it Count 5, so the indexed
		// assignments below work. An empty new List<Match>() would throw
		// ArgumentOutOfRangeException on Matches[0] = ...
		campaign.Matches = new List<Match>(new Match[5]);
		campaign.CampaignNumber = 0;
		campaign.Matches[0] = new Match ();
		campaign.Matches[0] = getMatch01 ();
		campaign.Matches[1] = new Match ();
		campaign.Matches[1] = getMatch02 ();
		campaign.Matches[2] = new Match ();
		// Slot 2 takes getMatch04; the mission numbers follow the slots, 0 to 4, so that the fifth,
		// the one on one, is the world's boss (SceneJumper).
		campaign.Matches[2] = getMatch04 ();
		campaign.Matches[3] = new Match ();
		campaign.Matches[3] = getMatch05 ();
		campaign.Matches[4] = new Match ();
		campaign.Matches[4] = getMatch06 ();

		// This runs only after all five slots are filled, because it dereferences MatchData on
		// each entry; a null slot would throw here. The getMatch methods never set GameType
		// themselves, so calling one directly gives a match without the Arcade type.
		for (int i = 0; i < campaign.Matches.Count; i++) {
			campaign.Matches[i].MatchData.GameType = MatchData.EGameType.Arcade;
		}
		return campaign;

	}



	/// <summary>
	/// Score match on playground 0. A MINIMUM score of 5 with a time restriction of 30, and tiers
	/// of bronze 5, silver 6 and gold 8; a score of 7 therefore reaches silver but not gold. Unlike
	/// most matches in this file, it assigns all four objective parts, setting shots and intents to
	/// NONE.
	/// </summary>
	public static Match getMatch01(){
		Match match1 = new Match();
		match1.NumeroMissio = 0;

		match1.MatchData = new MatchData ();
		match1.MatchData.MatchID = 0;
		match1.MatchData.matchType = MatchData.MatchType.ShootContest;
		match1.MatchData.Playground = 0;
		match1.MatchData.Objectiu = new GameObjective ();
		match1.MatchData.Objectiu.objective = new GameObjective.Objective ();


		match1.MatchData.Objectiu.objective.score = new GameObjective.ScoreObjective();
		match1.MatchData.Objectiu.objective.score.type = GameObjective.ScoreObjective.EScoreObjective.MINIMUM;
		match1.MatchData.Objectiu.objective.score.minimumScore = 5;
		match1.MatchData.Objectiu.objective.score.bronzeScore = 5;
		match1.MatchData.Objectiu.objective.score.silverScore = 6;
		match1.MatchData.Objectiu.objective.score.goldScore = 8;


	
		match1.MatchData.Objectiu.objective.shots = new GameObjective.ShotsObjective();
		match1.MatchData.Objectiu.objective.shots.type = GameObjective.ShotsObjective.EShotsObjective.NONE;


		match1.MatchData.Objectiu.objective.time = new GameObjective.TimeRestriction();
		match1.MatchData.Objectiu.objective.time.type = GameObjective.TimeRestriction.ETimeRestriction.TIME;
		match1.MatchData.Objectiu.objective.time.timeRestriction = 30;


		match1.MatchData.Objectiu.objective.intents = new GameObjective.IntentsRestriction();
		match1.MatchData.Objectiu.objective.intents.type = GameObjective.IntentsRestriction.EIntentsRestriction.NONE;

		// Only this match sets SoftReward and HardReward; the other getMatch methods leave both as
		// Match provides them. Each array has three entries.
		match1.SoftReward = new int[3] { 100, 200, 300 };
		match1.HardReward = new int[3] { 10, 20, 30 };

		return match1;
	}


	/// <summary>
	/// Shots match with a MINIMUM of 1 and tiers of 1, 2 and 3, bounded by an intents restriction
	/// of 5 rather than by time, which is set to NONE.
	/// </summary>
	public static Match getMatch02(){
		Match match1 = new Match();
		match1.NumeroMissio = 1;
		
		match1.MatchData = new MatchData ();
		match1.MatchData.MatchID = 1;
		match1.MatchData.matchType = MatchData.MatchType.ShootContest;
		match1.MatchData.Playground = 0;
		match1.MatchData.Objectiu = new GameObjective ();
		match1.MatchData.Objectiu.objective = new GameObjective.Objective ();
		match1.MatchData.Objectiu.objective.shots = new GameObjective.ShotsObjective();
		match1.MatchData.Objectiu.objective.shots.type = GameObjective.ShotsObjective.EShotsObjective.MINIMUM;
		match1.MatchData.Objectiu.objective.shots.minimumShots = 1;
		match1.MatchData.Objectiu.objective.shots.bronzeBaskets = 1;
		match1.MatchData.Objectiu.objective.shots.silverBaskets = 2;
		match1.MatchData.Objectiu.objective.shots.goldBaskets = 3;


		match1.MatchData.Objectiu.objective.score = new GameObjective.ScoreObjective();
		match1.MatchData.Objectiu.objective.score.type = GameObjective.ScoreObjective.EScoreObjective.NONE;


		match1.MatchData.Objectiu.objective.intents = new GameObjective.IntentsRestriction();
		match1.MatchData.Objectiu.objective.intents.type = GameObjective.IntentsRestriction.EIntentsRestriction.INTENTS;
		match1.MatchData.Objectiu.objective.intents.intentsRestriction = 5;


		match1.MatchData.Objectiu.objective.time = new GameObjective.TimeRestriction();
		match1.MatchData.Objectiu.objective.time.type = GameObjective.TimeRestriction.ETimeRestriction.NONE;
		return match1;
	}


	/// <summary>
	/// Despite the method name, NumeroMissio and MatchID are both 2, which matches its slot. The
	/// shots objective counts CONSECUTIVE_SHOTS: a run of 2 meets the minimum and bronze, 3 gives
	/// silver and 4 gives gold, within a time restriction of 30. The method assigns no score or
	/// intents part, so those stay as GameObjective.Objective leaves them.
	/// </summary>
	public static Match getMatch04(){
		Match match1 = new Match();
		match1.NumeroMissio = 2;

		match1.MatchData = new MatchData ();
		match1.MatchData.MatchID = 2;
		match1.MatchData.matchType = MatchData.MatchType.ShootContest;
		match1.MatchData.Playground = 0;
		match1.MatchData.Objectiu = new GameObjective ();
		match1.MatchData.Objectiu.objective = new GameObjective.Objective ();

		match1.MatchData.Objectiu.objective.shots = new GameObjective.ShotsObjective();
		match1.MatchData.Objectiu.objective.shots.type = GameObjective.ShotsObjective.EShotsObjective.CONSECUTIVE_SHOTS;
		match1.MatchData.Objectiu.objective.shots.minimumShots = 2;
		match1.MatchData.Objectiu.objective.shots.bronzeBaskets = 2;
		match1.MatchData.Objectiu.objective.shots.silverBaskets = 3;
		match1.MatchData.Objectiu.objective.shots.goldBaskets = 4;
		
		
		match1.MatchData.Objectiu.objective.time = new GameObjective.TimeRestriction();
		match1.MatchData.Objectiu.objective.time.type = GameObjective.TimeRestriction.ETimeRestriction.TIME;
		match1.MatchData.Objectiu.objective.time.timeRestriction = 30;
		return match1;
	}


	/// <summary>
	/// The only ThreePoints match here. It has a MINIMUM score of 3, tiers of 3, 4 and 6, and a
	/// time restriction of 40. It assigns no shots or intents part.
	/// </summary>
	public static Match getMatch05(){
		Match match1 = new Match();

		match1.NumeroMissio = 3;

		match1.MatchData = new MatchData ();
		match1.MatchData.MatchID = 3;
		match1.MatchData.matchType = MatchData.MatchType.ThreePoints;
		match1.MatchData.Playground = 0;
		match1.MatchData.Objectiu = new GameObjective ();
		match1.MatchData.Objectiu.objective = new GameObjective.Objective ();
		
		match1.MatchData.Objectiu.objective.score = new GameObjective.ScoreObjective();
		match1.MatchData.Objectiu.objective.score.type = GameObjective.ScoreObjective.EScoreObjective.MINIMUM;
		match1.MatchData.Objectiu.objective.score.minimumScore = 3;
		match1.MatchData.Objectiu.objective.score.bronzeScore = 3;
		match1.MatchData.Objectiu.objective.score.silverScore = 4;
		match1.MatchData.Objectiu.objective.score.goldScore = 6;
		
		
		match1.MatchData.Objectiu.objective.time = new GameObjective.TimeRestriction();
		match1.MatchData.Objectiu.objective.time.type = GameObjective.TimeRestriction.ETimeRestriction.TIME;
		match1.MatchData.Objectiu.objective.time.timeRestriction = 40;
		
		return match1;
	}


	/// <summary>
	/// One-on-one match against a Player from createBronzePlayer, called on a newly built Player.
	/// Only the score part is assigned, with MINIMUM type, minimumScore 5 and tiers of 1, 2 and 3.
	/// No time part is set, unlike the one-on-one in getMatch15.
	/// </summary>
	public static Match getMatch06(){
		Match match1 = new Match();
		match1.NumeroMissio = 4;
		
		match1.MatchData = new MatchData ();
		match1.MatchData.MatchID = 4;
		match1.MatchData.matchType = MatchData.MatchType.OneonOne;
		match1.MatchData.Playground = 0;
		match1.MatchData.EnemyPlayer = new Player ().createBronzePlayer ();
		match1.MatchData.Objectiu = new GameObjective ();
		match1.MatchData.Objectiu.objective = new GameObjective.Objective ();
		
		match1.MatchData.Objectiu.objective.score = new GameObjective.ScoreObjective();
		match1.MatchData.Objectiu.objective.score.type = GameObjective.ScoreObjective.EScoreObjective.MINIMUM;
		match1.MatchData.Objectiu.objective.score.minimumScore = 5;
		match1.MatchData.Objectiu.objective.score.bronzeScore = 1;
		match1.MatchData.Objectiu.objective.score.silverScore = 2;
		match1.MatchData.Objectiu.objective.score.goldScore = 3;

		return match1;
	}


	/// <summary>
	/// Second campaign, on playground and background 1; mission numbers continue from 5 to 9 after
	/// the tutorial.
	/// </summary>
	public static Campaign getCampaign1(){
		// Unlike getCampaign0, this also sets Background and GuiType to 1; campaign 0 leaves both
		// at Campaign's own values.
		Campaign campaign = new Campaign ();
		campaign.Name = "Playground 1";
		// Same five-slot pre-sizing as in getCampaign0, so the indexed assignments below stay in
		// range.
		campaign.Matches = new List<Match>(new Match[5]);        
		campaign.Background = 1;
		campaign.GuiType = 1;
		campaign.CampaignNumber = 1;

		campaign.Matches[0] = new Match ();
		campaign.Matches[0] = getMatch11 ();
		campaign.Matches[1] = new Match ();
		campaign.Matches[1] = getMatch12 ();
		campaign.Matches[2] = new Match ();
		campaign.Matches[2] = getMatch13 ();
		campaign.Matches[3] = new Match ();
		campaign.Matches[3] = getMatch14 ();
		campaign.Matches[4] = new Match ();
		campaign.Matches[4] = getMatch15 ();

		// Same Arcade stamping as in getCampaign0, and it needs all five slots non-null as well.
		for (int i = 0; i < campaign.Matches.Count; i++) {
			campaign.Matches[i].MatchData.GameType = MatchData.EGameType.Arcade;
		}


		return campaign;
		
	}


	/// <summary>
	/// Shots MINIMUM of 4 with tiers of 4, 5 and 6, limited by an intents restriction of 10. No
	/// time part is assigned.
	/// </summary>
	public static Match getMatch11(){
		Match match1 = new Match();
		match1.NumeroMissio = 5;

		match1.MatchData = new MatchData ();
		match1.MatchData.MatchID = 5;
		match1.MatchData.matchType = MatchData.MatchType.ShootContest;
		match1.MatchData.Playground = 1;
		match1.MatchData.Objectiu = new GameObjective ();
		match1.MatchData.Objectiu.objective = new GameObjective.Objective ();
		
		match1.MatchData.Objectiu.objective.shots = new GameObjective.ShotsObjective();
		match1.MatchData.Objectiu.objective.shots.type = GameObjective.ShotsObjective.EShotsObjective.MINIMUM;
		match1.MatchData.Objectiu.objective.shots.minimumShots = 4;
		match1.MatchData.Objectiu.objective.shots.bronzeBaskets = 4;
		match1.MatchData.Objectiu.objective.shots.silverBaskets = 5;
		match1.MatchData.Objectiu.objective.shots.goldBaskets = 6;


		match1.MatchData.Objectiu.objective.intents = new GameObjective.IntentsRestriction();
		match1.MatchData.Objectiu.objective.intents.type = GameObjective.IntentsRestriction.EIntentsRestriction.INTENTS;
		match1.MatchData.Objectiu.objective.intents.intentsRestriction = 10;
		return match1;
	}
	
	
	/// <summary>
	/// Consecutive-shots match, one step harder than getMatch04: a run of 3 is bronze, 4 silver and
	/// 5 gold, within a time restriction of 40. Intents is set explicitly to NONE.
	/// </summary>
	public static Match getMatch12(){
		Match match1 = new Match();
		match1.NumeroMissio = 6;
		
		match1.MatchData = new MatchData ();
		match1.MatchData.MatchID = 6;
		match1.MatchData.matchType = MatchData.MatchType.ShootContest;
		match1.MatchData.Playground = 1;
		match1.MatchData.Objectiu = new GameObjective ();
		match1.MatchData.Objectiu.objective = new GameObjective.Objective ();
		
		match1.MatchData.Objectiu.objective.shots = new GameObjective.ShotsObjective();
		match1.MatchData.Objectiu.objective.shots.type = GameObjective.ShotsObjective.EShotsObjective.CONSECUTIVE_SHOTS;
		match1.MatchData.Objectiu.objective.shots.minimumShots = 3;
		match1.MatchData.Objectiu.objective.shots.bronzeBaskets = 3;
		match1.MatchData.Objectiu.objective.shots.silverBaskets = 4;
		match1.MatchData.Objectiu.objective.shots.goldBaskets = 5;
		
		
		match1.MatchData.Objectiu.objective.time = new GameObjective.TimeRestriction();
		match1.MatchData.Objectiu.objective.time.type = GameObjective.TimeRestriction.ETimeRestriction.TIME;
		match1.MatchData.Objectiu.objective.time.timeRestriction = 40;
		match1.MatchData.Objectiu.objective.intents = new GameObjective.IntentsRestriction();
		match1.MatchData.Objectiu.objective.intents.type = GameObjective.IntentsRestriction.EIntentsRestriction.NONE;

		return match1;
	}
	
	/// <summary>
	/// Score MINIMUM of 10 with tiers of 10, 12 and 15 under an intents restriction of 12. No time
	/// part is assigned.
	/// </summary>
	public static Match getMatch13(){
		Match match1 = new Match();
		match1.NumeroMissio = 7;
		
		match1.MatchData = new MatchData ();
		match1.MatchData.MatchID = 7;
		match1.MatchData.matchType = MatchData.MatchType.ShootContest;
		match1.MatchData.Playground = 1;
		match1.MatchData.Objectiu = new GameObjective ();
		match1.MatchData.Objectiu.objective = new GameObjective.Objective ();
		
		match1.MatchData.Objectiu.objective.score = new GameObjective.ScoreObjective();
		match1.MatchData.Objectiu.objective.score.type = GameObjective.ScoreObjective.EScoreObjective.MINIMUM;
		match1.MatchData.Objectiu.objective.score.minimumScore = 10;
		match1.MatchData.Objectiu.objective.score.bronzeScore = 10;
		match1.MatchData.Objectiu.objective.score.silverScore = 12;
		match1.MatchData.Objectiu.objective.score.goldScore = 15;
		


		match1.MatchData.Objectiu.objective.intents = new GameObjective.IntentsRestriction();
		match1.MatchData.Objectiu.objective.intents.type = GameObjective.IntentsRestriction.EIntentsRestriction.INTENTS;
		match1.MatchData.Objectiu.objective.intents.intentsRestriction = 12;
		return match1;
	}
	
	
	/// <summary>
	/// Score MINIMUM of 12 with tiers of 12, 14 and 18 within a time restriction of 40. Intents is
	/// explicitly NONE.
	/// </summary>
	public static Match getMatch14(){
		Match match1 = new Match();
		match1.NumeroMissio = 8;
		
		match1.MatchData = new MatchData ();
		match1.MatchData.MatchID = 8;
		match1.MatchData.matchType = MatchData.MatchType.ShootContest;
		match1.MatchData.Playground = 1;
		match1.MatchData.Objectiu = new GameObjective ();
		match1.MatchData.Objectiu.objective = new GameObjective.Objective ();
		
		match1.MatchData.Objectiu.objective.score = new GameObjective.ScoreObjective();
		match1.MatchData.Objectiu.objective.score.type = GameObjective.ScoreObjective.EScoreObjective.MINIMUM;
		match1.MatchData.Objectiu.objective.score.minimumScore = 12;
		match1.MatchData.Objectiu.objective.score.bronzeScore = 12;
		match1.MatchData.Objectiu.objective.score.silverScore = 14;
		match1.MatchData.Objectiu.objective.score.goldScore = 18;
		
		
		match1.MatchData.Objectiu.objective.time = new GameObjective.TimeRestriction();
		match1.MatchData.Objectiu.objective.time.type = GameObjective.TimeRestriction.ETimeRestriction.TIME;
		match1.MatchData.Objectiu.objective.time.timeRestriction = 40;
		match1.MatchData.Objectiu.objective.intents = new GameObjective.IntentsRestriction();
		match1.MatchData.Objectiu.objective.intents.type = GameObjective.IntentsRestriction.EIntentsRestriction.NONE;
		
		return match1;
	}
	
	/// <summary>
	/// One-on-one match scored with the GEATER_THAN_OPONENT type rather than MINIMUM. It uses tiers
	/// of 1, 2 and 3 and a time restriction of 60, the longest time limit in this file.
	/// </summary>
	public static Match getMatch15(){
		Match match1 = new Match();
		match1.NumeroMissio = 9;
		
		match1.MatchData = new MatchData ();
		match1.MatchData.MatchID = 9;
		match1.MatchData.matchType = MatchData.MatchType.OneonOne;
		match1.MatchData.Playground = 1;
		match1.MatchData.EnemyPlayer = new Player ().createBronzePlayer ();
		match1.MatchData.Objectiu = new GameObjective ();
		match1.MatchData.Objectiu.objective = new GameObjective.Objective ();
		
		match1.MatchData.Objectiu.objective.score = new GameObjective.ScoreObjective();
		match1.MatchData.Objectiu.objective.score.type = GameObjective.ScoreObjective.EScoreObjective.GEATER_THAN_OPONENT;
		match1.MatchData.Objectiu.objective.score.minimumScore = 1;
		match1.MatchData.Objectiu.objective.score.bronzeScore = 1;
		match1.MatchData.Objectiu.objective.score.silverScore = 2;
		match1.MatchData.Objectiu.objective.score.goldScore = 3;



		match1.MatchData.Objectiu.objective.time = new GameObjective.TimeRestriction();
		match1.MatchData.Objectiu.objective.time.type = GameObjective.TimeRestriction.ETimeRestriction.TIME;
		match1.MatchData.Objectiu.objective.time.timeRestriction = 60;
		return match1;
	}
}
