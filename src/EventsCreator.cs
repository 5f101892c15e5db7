/*
 * Converts the designer's list of EditedEvent entries into MatchEvent objects, each carrying a
 * MatchData for the match itself. The Export events context menu item clears RealEvents, calls
 * parseMatch for each entry with an id counted from 1 and playground 1, then hands the whole list
 * to God.gameStates. parseMatch copies names and reward arrays, maps the player reward tiers to
 * integers, and picks the match type, objectives and any enemy player from the entry's gameType.
 * enemyPower turns a power-up choice into a fresh PowerUp at the chosen level, taken from the
 * shared PowerUpData table.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EventsCreator : MonoBehaviour {
	
	/// <summary>
	/// Designer-edited source entries, serialized with the component and shown in the Inspector
	/// because EditedEvent is serializable.
	/// </summary>
	public List<EditedEvent> Events = new List<EditedEvent>(1);
	
	/// <summary>
	/// Output of exportEvents; it is rebuilt from scratch on each export, so edits made here
	/// directly are lost at the next export.
	/// </summary>
	public List<MatchEvent> RealEvents = new List<MatchEvent>(1);
	
	/// <summary>
	/// Refills RealEvents, so each export holds the designer's events once. Event ids start at 1
	/// in list order, so reordering Events changes every id.
	/// </summary>
	[ContextMenu("Export events")]
	public void exportEvents() {
		int nEvent = 0;
		RealEvents.Clear();
		foreach(EditedEvent _event in Events) {
			nEvent++;
			RealEvents.Add(parseMatch(_event, nEvent, 1));
		}

		// Runs once after the loop, so it receives the complete list under the key eventsTemp
		// rather than one event at a time.
		God.gameStates.DebugState("eventsTemp", RealEvents);
	}

	private void AddNew() {
		Events.Add(new EditedEvent());
	}
	
	/// <summary>
	/// List.RemoveAt throws ArgumentOutOfRangeException for an index outside 0 to Count - 1; every
	/// later entry shifts down by one, so it takes a lower id on the next export.
	/// </summary>
	private void Remove(int index) {
		Events.RemoveAt(index);
	}
	

	/// <summary>
	/// Builds a MatchEvent for one entry: numMissio becomes both IDEvento, as a string, and
	/// MatchData.MatchID, and playground goes to MatchData.Playground. Fields common to all game
	/// types are copied first; the switch on gameType then fills matchType and the objective parts
	/// that type uses, and for the two versus types also the enemy player. A gameType outside the
	/// seven cases leaves matchType unassigned and creates none of the objective parts.
	/// </summary>
	public MatchEvent parseMatch(EditedEvent editedMatch, int numMissio, int playground) {
		MatchEvent matchWT = new MatchEvent(); //acronim match with timer

		// Concatenating with an empty string yields the decimal text of the number, for example 3
		// becomes "3".
		matchWT.IDEvento = "" + numMissio;
		matchWT.EventName = editedMatch.name;
		matchWT.EventDescription = editedMatch.description;
		// Arrays are reference types, so these assignments share each array with the EditedEvent
		// instead of copying it; changing an element on one side after export shows on the other.
		matchWT.individualRanking = editedMatch.individualScores;
		matchWT.EventDuration = editedMatch.timeDuration;

		matchWT.expForMatch = editedMatch.individualExpRewards;

		matchWT.awardSoft = editedMatch.individualSoftRewards;
		matchWT.awardHard = editedMatch.individualHardRewards;
		matchWT.idItemRewards = editedMatch.individualItemRewards;
		matchWT.idItemsDesechables = editedMatch.individualConsumRewards;
		matchWT.ItemsQuantities = editedMatch.individualConsumQuantities;

		matchWT.rankingMultiRewards = editedMatch.multiScores;
		matchWT.multiAwardSoft = editedMatch.multiSoftRewards;
		matchWT.multiAwardHard = editedMatch.multiHardRewards;
		matchWT.multiIdItemRewards = editedMatch.multiItemRewards;
		matchWT.multiIdItemsDesechables = editedMatch.multiConsumRewards;
		matchWT.multiIdItemsQuantities = editedMatch.multiConsumQuantities;
		int j = 0;
		// The array holds a slot for each ranking tier and for each player reward the designer
		// listed. If the designer lists fewer rewards than tiers, the remaining slots keep 0, which
		// is the same value as None.
		matchWT.multiPlayerRewards = new int[System.Math.Max(matchWT.rankingMultiRewards.Length, editedMatch.multiPlayerRewards.Length)];
		foreach(EditedEvent.playerTypeReward player in editedMatch.multiPlayerRewards) {
			switch(player) {
				// Each tier maps to its position in playerTypeReward, None 0 through Diamond 4; a
				// value matching no case leaves that slot at 0, but j still advances.
				case EditedEvent.playerTypeReward.None: matchWT.multiPlayerRewards[j] = 0;
				break;
				case EditedEvent.playerTypeReward.Bronze: matchWT.multiPlayerRewards[j] = 1;
				break;
				case EditedEvent.playerTypeReward.Silver: matchWT.multiPlayerRewards[j] = 2;
				break;
				case EditedEvent.playerTypeReward.Gold: matchWT.multiPlayerRewards[j] = 3;
				break;
				case EditedEvent.playerTypeReward.Diamond: matchWT.multiPlayerRewards[j] = 4;
				break;
			}
			j++;
		}

		matchWT.MatchData = new MatchData();
		matchWT.MatchData.MatchID = numMissio;
		matchWT.MatchData.Playground = playground;
		matchWT.MatchData.GameType = MatchData.EGameType.Events;
		matchWT.MatchData.Objectiu = new GameObjective();
		matchWT.MatchData.Objectiu.objective = new GameObjective.Objective();

		// timeToComplete is scaled by 60 and cast to int, which truncates toward zero: 1.5 gives
		// 90, and 0.99 gives 59 (59.4 truncated). It is computed once and used by every case that
		// sets a TIME restriction.
		int secToComplete = ((int)(editedMatch.timeToComplete * 60.0f));
		switch(editedMatch.gameType) {
			case EditedEvent.GameType.AcumulaPuntos: {
				// Score thresholds are fixed at 9999 here regardless of the entry's minimum,
				// bronze, silver and gold values; only the time limit comes from the entry.
				matchWT.MatchData.matchType = MatchData.MatchType.ShootContest;

				matchWT.MatchData.Objectiu.objective.score = new GameObjective.ScoreObjective();
				matchWT.MatchData.Objectiu.objective.score.type = GameObjective.ScoreObjective.EScoreObjective.MINIMUM;
				matchWT.MatchData.Objectiu.objective.score.minimumScore = 9999;
				matchWT.MatchData.Objectiu.objective.score.bronzeScore = 9999;
				matchWT.MatchData.Objectiu.objective.score.silverScore = 9999;
				matchWT.MatchData.Objectiu.objective.score.goldScore = 9999;

				matchWT.MatchData.Objectiu.objective.shots = new GameObjective.ShotsObjective();
				matchWT.MatchData.Objectiu.objective.shots.type = GameObjective.ShotsObjective.EShotsObjective.NONE;

				matchWT.MatchData.Objectiu.objective.time = new GameObjective.TimeRestriction();
				matchWT.MatchData.Objectiu.objective.time.type = GameObjective.TimeRestriction.ETimeRestriction.TIME;
				matchWT.MatchData.Objectiu.objective.time.timeRestriction = secToComplete;

				matchWT.MatchData.Objectiu.objective.intents = new GameObjective.IntentsRestriction();
				matchWT.MatchData.Objectiu.objective.intents.type = GameObjective.IntentsRestriction.EIntentsRestriction.NONE;
			}
			break;
			case EditedEvent.GameType.BuenPorcentaje: {
				// Shot thresholds replace score here: the entry's minimumScore and medal scores
				// become minimumShots and the basket thresholds, limited by retriesToComplete
				// attempts and with no time limit.
				matchWT.MatchData.matchType = MatchData.MatchType.ShootContest;

				matchWT.MatchData.Objectiu.objective.shots = new GameObjective.ShotsObjective();
				matchWT.MatchData.Objectiu.objective.shots.type = GameObjective.ShotsObjective.EShotsObjective.MINIMUM;
				matchWT.MatchData.Objectiu.objective.shots.minimumShots = editedMatch.minimumScore;
				matchWT.MatchData.Objectiu.objective.shots.bronzeBaskets = editedMatch.bronzeScore;
				matchWT.MatchData.Objectiu.objective.shots.silverBaskets = editedMatch.silverScore;
				matchWT.MatchData.Objectiu.objective.shots.goldBaskets = editedMatch.goldScore;
				
				matchWT.MatchData.Objectiu.objective.score = new GameObjective.ScoreObjective();
				matchWT.MatchData.Objectiu.objective.score.type = GameObjective.ScoreObjective.EScoreObjective.NONE;

				matchWT.MatchData.Objectiu.objective.intents = new GameObjective.IntentsRestriction();
				matchWT.MatchData.Objectiu.objective.intents.type = GameObjective.IntentsRestriction.EIntentsRestriction.INTENTS;
				matchWT.MatchData.Objectiu.objective.intents.intentsRestriction = editedMatch.retriesToComplete;

				matchWT.MatchData.Objectiu.objective.time = new GameObjective.TimeRestriction();
				matchWT.MatchData.Objectiu.objective.time.type = GameObjective.TimeRestriction.ETimeRestriction.NONE;
			}
			break;
			case EditedEvent.GameType.NoFalles: {
				// Uses the same shot thresholds as BuenPorcentaje, but of type CONSECUTIVE_SHOTS
				// and with a time limit; no score or intents part is created in this case.
				matchWT.MatchData.matchType = MatchData.MatchType.ShootContest;

				matchWT.MatchData.Objectiu.objective.shots = new GameObjective.ShotsObjective();
				matchWT.MatchData.Objectiu.objective.shots.type = GameObjective.ShotsObjective.EShotsObjective.CONSECUTIVE_SHOTS;
				matchWT.MatchData.Objectiu.objective.shots.minimumShots = editedMatch.minimumScore;
				matchWT.MatchData.Objectiu.objective.shots.bronzeBaskets = editedMatch.bronzeScore;
				matchWT.MatchData.Objectiu.objective.shots.silverBaskets = editedMatch.silverScore;
				matchWT.MatchData.Objectiu.objective.shots.goldBaskets = editedMatch.goldScore;

				matchWT.MatchData.Objectiu.objective.time = new GameObjective.TimeRestriction();
				matchWT.MatchData.Objectiu.objective.time.type = GameObjective.TimeRestriction.ETimeRestriction.TIME;
				matchWT.MatchData.Objectiu.objective.time.timeRestriction = secToComplete;
			}
			break;
			case EditedEvent.GameType.ThreePoints: {
				// The only case using MatchType.ThreePoints; it sets score thresholds together
				// with both an attempt limit and a time limit.
				matchWT.MatchData.matchType = MatchData.MatchType.ThreePoints;

				matchWT.MatchData.Objectiu.objective.score = new GameObjective.ScoreObjective();
				matchWT.MatchData.Objectiu.objective.score.type = GameObjective.ScoreObjective.EScoreObjective.MINIMUM;
				matchWT.MatchData.Objectiu.objective.score.minimumScore = editedMatch.minimumScore;
				matchWT.MatchData.Objectiu.objective.score.bronzeScore = editedMatch.bronzeScore;
				matchWT.MatchData.Objectiu.objective.score.silverScore = editedMatch.silverScore;
				matchWT.MatchData.Objectiu.objective.score.goldScore = editedMatch.goldScore;

				matchWT.MatchData.Objectiu.objective.intents = new GameObjective.IntentsRestriction();
				matchWT.MatchData.Objectiu.objective.intents.type = GameObjective.IntentsRestriction.EIntentsRestriction.INTENTS;
				matchWT.MatchData.Objectiu.objective.intents.intentsRestriction = editedMatch.retriesToComplete;

				matchWT.MatchData.Objectiu.objective.time = new GameObjective.TimeRestriction();
				matchWT.MatchData.Objectiu.objective.time.type = GameObjective.TimeRestriction.ETimeRestriction.TIME;
				matchWT.MatchData.Objectiu.objective.time.timeRestriction = secToComplete;
			}
			break;
			case EditedEvent.GameType.MáximoAnotador: {
				// Score thresholds with an attempt limit and no time part; unlike MejorPuntuación,
				// it builds no enemy player.
				matchWT.MatchData.matchType = MatchData.MatchType.ShootContest;

				matchWT.MatchData.Objectiu.objective.score = new GameObjective.ScoreObjective();
				matchWT.MatchData.Objectiu.objective.score.type = GameObjective.ScoreObjective.EScoreObjective.MINIMUM;
				matchWT.MatchData.Objectiu.objective.score.minimumScore = editedMatch.minimumScore;
				matchWT.MatchData.Objectiu.objective.score.bronzeScore = editedMatch.bronzeScore;
				matchWT.MatchData.Objectiu.objective.score.silverScore = editedMatch.silverScore;
				matchWT.MatchData.Objectiu.objective.score.goldScore = editedMatch.goldScore;

				matchWT.MatchData.Objectiu.objective.intents = new GameObjective.IntentsRestriction();
				matchWT.MatchData.Objectiu.objective.intents.type = GameObjective.IntentsRestriction.EIntentsRestriction.INTENTS;
				matchWT.MatchData.Objectiu.objective.intents.intentsRestriction = editedMatch.retriesToComplete;
			}
			break;
			case EditedEvent.GameType.MejorPuntuación: {
				matchWT.MatchData.matchType = MatchData.MatchType.ShootContestVS;

				matchWT.MatchData.Objectiu.objective.score = new GameObjective.ScoreObjective();
				// The win condition is beating the opponent, so minimumScore is fixed at 0 while
				// the medal scores still come from the entry.
				matchWT.MatchData.Objectiu.objective.score.type = GameObjective.ScoreObjective.EScoreObjective.GEATER_THAN_OPONENT;
				matchWT.MatchData.Objectiu.objective.score.minimumScore = 0;
				
				matchWT.MatchData.Objectiu.objective.score.bronzeScore = editedMatch.bronzeScore;
				matchWT.MatchData.Objectiu.objective.score.silverScore = editedMatch.silverScore;
				matchWT.MatchData.Objectiu.objective.score.goldScore = editedMatch.goldScore;

				// The enemy must be created here, before the power and stat assignments below that
				// write into it. The quality picks a base player; the stats set afterwards
				// overwrite its stat fields, so only the fields not assigned below keep the base
				// player's values.
				switch(editedMatch.enemyQuality) {
					case EditedEvent.Quality.Bronze: {
						matchWT.MatchData.EnemyPlayer = new Player().createBronzePlayer();
					}
					break;
					case EditedEvent.Quality.Silver: {
						matchWT.MatchData.EnemyPlayer = new Player().createSilverPlayer();
					}
					break;
					case EditedEvent.Quality.Gold: {
						matchWT.MatchData.EnemyPlayer = new Player().createGoldPlayer();
					}
					break;
				}

				// Each power lands in a fixed slot, 0, 1 or 2; a None choice skips the assignment,
				// so that slot keeps whatever the base player created above holds.
				if(editedMatch.enemyPower1 != EditedEvent.PowerUps.None) {
					matchWT.MatchData.EnemyPlayer.activePowers[0] = enemyPower(editedMatch.enemyPower1, editedMatch.power1Level);
				}
				if(editedMatch.enemyPower2 != EditedEvent.PowerUps.None) {
					matchWT.MatchData.EnemyPlayer.activePowers[1] = enemyPower(editedMatch.enemyPower2, editedMatch.power2Level);
				}
				if(editedMatch.enemyPower3 != EditedEvent.PowerUps.None) {
					matchWT.MatchData.EnemyPlayer.activePowers[2] = enemyPower(editedMatch.enemyPower3, editedMatch.power3Level);
				} 
				
				matchWT.MatchData.EnemyPlayer.stats_freeThrow = editedMatch.enemyFree;
				matchWT.MatchData.EnemyPlayer.stats_twoPoints = editedMatch.enemyTwo;
				matchWT.MatchData.EnemyPlayer.stats_threePoints = editedMatch.enemyThree;
				matchWT.MatchData.EnemyPlayer.stats_defense = editedMatch.enemyDef;
				matchWT.MatchData.EnemyPlayer.stats_speed = editedMatch.enemyVel;
				matchWT.MatchData.EnemyPlayer.IAValue = editedMatch.enemyIA;

				matchWT.MatchData.Objectiu.objective.time = new GameObjective.TimeRestriction();
				matchWT.MatchData.Objectiu.objective.time.type = GameObjective.TimeRestriction.ETimeRestriction.TIME;
				matchWT.MatchData.Objectiu.objective.time.timeRestriction = secToComplete;
			}
			break;
			case EditedEvent.GameType.OneOnOne: {
				matchWT.MatchData.matchType = MatchData.MatchType.OneonOne;

				matchWT.MatchData.Objectiu.objective.score = new GameObjective.ScoreObjective();
				// A Score objective asks for minimumScore with no time part; a Timed objective
				// asks to beat the opponent within the secToComplete limit.
				if(editedMatch.gameObjective == EditedEvent.Objective.Score) {
					matchWT.MatchData.Objectiu.objective.score.type = GameObjective.ScoreObjective.EScoreObjective.MINIMUM;
					matchWT.MatchData.Objectiu.objective.score.minimumScore = editedMatch.minimumScore;
				} else {
					matchWT.MatchData.Objectiu.objective.score.type = GameObjective.ScoreObjective.EScoreObjective.GEATER_THAN_OPONENT;
					
					matchWT.MatchData.Objectiu.objective.time = new GameObjective.TimeRestriction();
					matchWT.MatchData.Objectiu.objective.time.type = GameObjective.TimeRestriction.ETimeRestriction.TIME;
					matchWT.MatchData.Objectiu.objective.time.timeRestriction = secToComplete;
				}

				matchWT.MatchData.Objectiu.objective.score.bronzeScore = editedMatch.bronzeScore;
				matchWT.MatchData.Objectiu.objective.score.silverScore = editedMatch.silverScore;
				matchWT.MatchData.Objectiu.objective.score.goldScore = editedMatch.goldScore;

				// Unlike MejorPuntuación, this case applies no enemy powers; only the base
				// quality, the stats and IAValue are set.
				switch(editedMatch.enemyQuality) {
					case EditedEvent.Quality.Bronze: {
						matchWT.MatchData.EnemyPlayer = new Player().createBronzePlayer();
					}
					break;
					case EditedEvent.Quality.Silver: {
						matchWT.MatchData.EnemyPlayer = new Player().createSilverPlayer();
					}
					break;
					case EditedEvent.Quality.Gold: {
						matchWT.MatchData.EnemyPlayer = new Player().createGoldPlayer();
					}
					break;
				}

				matchWT.MatchData.EnemyPlayer.stats_freeThrow = editedMatch.enemyFree;
				matchWT.MatchData.EnemyPlayer.stats_twoPoints = editedMatch.enemyTwo;
				matchWT.MatchData.EnemyPlayer.stats_threePoints = editedMatch.enemyThree;
				matchWT.MatchData.EnemyPlayer.stats_defense = editedMatch.enemyDef;
				matchWT.MatchData.EnemyPlayer.stats_speed = editedMatch.enemyVel;
				matchWT.MatchData.EnemyPlayer.IAValue = editedMatch.enemyIA;
			}
			break;
		}

		return matchWT;
	}

	/// <summary>
	/// A copy, at that level, of the table's power of that kind: PowerUps lists the powers in
	/// another order than PowerUpData.powerUps (Teletransport first there, Rampage last).
	/// </summary>
	private PowerUp enemyPower(EditedEvent.PowerUps power, int level) {
		// The index is worked out from the enum value: Teletransport (5) reads entry 0, Rampage
		// (6) reads entry 5, and Precision 1 through BulletTime 4 read the entry of the same
		// number.
		PowerUp p = PowerUpData.powerUps[power == EditedEvent.PowerUps.Teletransport ? 0 : power == EditedEvent.PowerUps.Rampage ? 5 : (int)power];
		// Rank, name, cost, duration, power and type tables come from the table entry, and only
		// the level is the caller's; a new object is returned rather than the table's own entry.
		return new PowerUp(p.rank, p.name, level, p.levelCosts, p.levelDurations, p.levelPowers, p.powerType);
	}
}
