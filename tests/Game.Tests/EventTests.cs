/*
 * Drives the game through the events screen and two event matches, checking the event's texts, the
 * server ranking after each match and that the first tier's coins are paid only once. It also
 * calls the designer's exporter in-process to check the exported enemy powers, the logged JSON and
 * the reward list. The match test shares one GameRun, so the second match sees the coins and event
 * score saved by the first. The export tests build an EventsCreator directly and read its
 * RealEvents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests {
	// Jobs 23 and 32: the global event of the server played from the events screen, and the
	// designer's event export.
	public class EventTests {
		// Player select, the match (the intro skipped), two baskets (the second swipe as long as the spot needs), the
		// results, then Continue twice.
		static string[] EventMatch(int secondSwipeEnd) {
			// Each call adds two shows: the first after the first Continue, while the scene is
			// still game_singleplayer, and the second after the next Continue, back on main_menu.
			return Then(new[] { "tap ButtonPlay", "wait 2" }, Then(TwoBaskets(secondSwipeEnd),
				"tap ButtonContinue", "wait 1", "show", "tap ButtonContinue", "wait 5", "show"));
		}

		[Fact]
		public void TheEventIsShownItsMatchRanksOnTheServerAndItsTierPrizeIsGrantedOnce() {
			using (GameRun run = new GameRun()) {
				string[] toEvents = Then(FirstLaunch, "tap ButtonOptions", "wait 1", "tap ButtonFacebook", "wait 3", "tap ButtonBack", "wait 1",
					"tap ButtonEvents", "wait 2", "show");
				// The two matches differ only in where their second swipe ends, 718 and then 450.
				string output = run.Play(Then(Then(toEvents, EventMatch(718)), EventMatch(450)));
				// [0] is what was printed before the first show, [1] the events screen, [2] and
				// [3] the first match's two shows, and [4] and [5] the second match's; [4] is not
				// checked.
				string[] shows = output.Split("scene ");
				Assert.Contains("EventActive/TextTitle: \"Hot Hand Week\"", shows[1]);
				Assert.Contains("TextDescription: \"Score all you can in 30 seconds.", shows[1]);
				Assert.Contains("EventActive/TextRemaining: \"29d 23h", shows[1]);
				Assert.Contains("Reward1/RewardSoft/Text: \"150\"", shows[1]);
				Assert.Contains("Reward1/Tick/Text: \"2\"", shows[1]);
				Assert.Contains("RankRow(Clone)/Tick/TextRank: \"Rank:  2-3\"", shows[1]);
				Assert.Contains("BoxInfo/TextRank: \"-\"", shows[1]);

				// The first match: 8 points, second behind a friend on the event's ranking; its
				// first tier (2 points) pays 150 coins.
				Assert.StartsWith("game_singleplayer", shows[2]);
				Assert.Contains("Friend1/TextName: \"Alex\"", shows[2]);
				Assert.Contains("Friend2/TextScore: \"8\"", shows[2]);
				Assert.StartsWith("main_menu", shows[3]);
				Assert.Contains("BoxInfo/TextScore: \"8\"", shows[3]);
				Assert.Contains("BoxInfo/TextRank: \"2\"", shows[3]);
				Assert.Contains("TextCoins: \"750\"", shows[3]);

				// The second: 14 in all, first on the ranking, still the first tier: nothing more.
				Assert.Contains("BoxInfo/TextScore: \"14\"", shows[5]);
				Assert.Contains("BoxInfo/TextRank: \"1\"", shows[5]);
				Assert.Contains("TextCoins: \"750\"", shows[5]);
				// The saved SoftCurrency matches the shown 750, so the second match added nothing
				// to the save either.
				Assert.Equal(750, (int)run.Saved("usuari")["SoftCurrency"]);
				NoExceptions(output);
			}
		}

		[Fact]
		public void AnExportedEventGivesTheEnemyThePowersItWasGivenAndLeavesThePowerTableAsItWas() {
			// God.itemCollection is a static field, so the loaded collection stays set for any
			// later test in this process.
			God.itemCollection = ItemCollection.loadFromResources("player_items", null);
			EditedEvent designed = new EditedEvent {
				name = "event_name_2", gameType = EditedEvent.GameType.MejorPuntuación, enemyQuality = EditedEvent.Quality.Gold, timeToComplete = 1.5f,
				enemyPower1 = EditedEvent.PowerUps.Teletransport, power1Level = 3, enemyPower2 = EditedEvent.PowerUps.Rampage, power2Level = 5,
				enemyPower3 = EditedEvent.PowerUps.Precision, power3Level = 2,
				multiScores = new int[0], multiPlayerRewards = new EditedEvent.playerTypeReward[0] };
			EventsCreator creator = new GameObject("Designer").AddComponent<EventsCreator>();
			creator.Events = new List<EditedEvent> { designed };

			// The export prints its events to the console; swapping Console.Out for a StringWriter
			// captures that text, and the finally restores the runner's writer even when
			// exportEvents throws.
			TextWriter console = Console.Out;
			StringWriter log = new StringWriter();
			Console.SetOut(log);
			try {
				creator.exportEvents();
			} finally {
				Console.SetOut(console);
			}

			MatchEvent exported = creator.RealEvents[0];
			PowerUp[] powers = exported.MatchData.EnemyPlayer.activePowers;
			Assert.Equal(new[] { EPowerType.P_TELETRANSPORT, EPowerType.P_RAMPAGE, EPowerType.P_PRECISION }, Array.ConvertAll(powers, p => p.powerType));
			Assert.Equal(new[] { 3, 5, 2 }, Array.ConvertAll(powers, p => p.level));
			// Every entry of the shared PowerUpData.powerUps table must still read level 1, so
			// giving the enemy levels 3, 5 and 2 must not write into that table.
			Assert.All(PowerUpData.powerUps, p => Assert.Equal(1, p.level));

			// The captured text must parse as a JSON array whose first element is the exported
			// event.
			JToken logged = JArray.Parse(log.ToString())[0];
			Assert.Equal("1", (string)logged["IDEvento"]);
			// A timeToComplete of 1.5 is logged as a timeRestriction of 90, since 1.5 × 60 = 90.
			Assert.Equal(90, (int)logged["MatchData"]["Objectiu"]["objective"]["time"]["timeRestriction"]);
			Assert.Equal(3, (int)logged["MatchData"]["EnemyPlayer"]["activePowers"][0]["level"]);
		}

		[Fact]
		public void MorePlayerRewardsThanRankingTiersAreExportedAndASecondExportHoldsTheEventOnce() {
			EventsCreator creator = new GameObject("Designer").AddComponent<EventsCreator>();
			creator.Events = new List<EditedEvent> { new EditedEvent { name = "event_name_1", timeToComplete = 0.5f, multiScores = new[] { 3 },
				multiPlayerRewards = new[] { EditedEvent.playerTypeReward.Gold, EditedEvent.playerTypeReward.Silver } } };
			creator.exportEvents();
			creator.exportEvents();
			// Exporting twice leaves one event in RealEvents, so an export does not add to what an
			// earlier export left there.
			Assert.Single(creator.RealEvents);
			// Both player rewards are kept, as 3 and 2, although multiScores gives only one tier.
			Assert.Equal(new[] { 3, 2 }, creator.RealEvents[0].multiPlayerRewards);
		}
	}
}
