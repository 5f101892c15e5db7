using System;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests {
	// Jobs 5, 6, 7, 8 and 33: the arcade road, player select to the match, the shoot contest, its
	// results, and the hidden test match, played from the start with typed commands.
	public class ArcadeTests {
		// The first mission of the road, from a new user's home screen: the road, the level, player select.
		static readonly string[] ToPlayerSelect = Then(FirstLaunch, "tap ButtonPlay", "wait 2", "tap Level1", "wait 2");
		// The right length from the start spot, 4.5 m from the basket.
		const string GoodSwipe = "swipe 360 300 360 620";
		const string WeakSwipe = "swipe 360 300 360 460";

		[Fact]
		public void AWellAimedSwipeScoresAWeakOneMissesAndTheClockEndsTheMatch() {
			using (GameRun run = new GameRun()) {
				// Play, the loading, the intro (a tap skips it) and the goal countdown; after the miss, a basket from
				// the next spot (a shorter swipe there).
				string[] shows = Shows(run.Play(Then(ToPlayerSelect, "tap ButtonPlay", "wait 2", "touch 360 640", "wait 4",
					GoodSwipe, "wait 4", "show", WeakSwipe, "wait 4", "show", "swipe 360 300 360 540", "wait 4", "show", "wait 21", "show")));
				Assert.StartsWith("game_singleplayer", shows[1]);
				Assert.Contains("UIGame/TextScore: \"2\"", shows[1]);
				Assert.Contains("Multiplier/Badge/TextMultiplier: \"x2\"", shows[1]);
				Assert.Contains("UIGame/TextScore: \"2\"", shows[2]);
				Assert.DoesNotContain("TextMultiplier", shows[2]);
				Assert.DoesNotContain("MissionComplete", shows[2]);
				// The streak begun again shows its multiplier again.
				Assert.Contains("UIGame/TextScore: \"4\"", shows[3]);
				Assert.Contains("Multiplier/Badge/TextMultiplier: \"x2\"", shows[3]);
				Assert.Contains("MissionComplete/TextScore", shows[4]);
			}
		}

		[Fact]
		public void AWonMatchShowsItsMedalsSavesItsRewardsAndOpensTheNextLevel() {
			using (GameRun run = new GameRun()) {
				string output = run.Play(Then(ToPlayerSelect, Then(TwoBaskets(), "show",
					"tap ButtonContinue", "wait 1", "tap ButtonContinue", "wait 5", "show")));
				string[] shows = Shows(output);
				Assert.Contains("MedalGold/Text: \"Gold\"", shows[1]);
				Assert.Contains("Soft/Text: \"+ 300\"", shows[1]);
				Assert.Contains("Hard/Text: \"+ 30\"", shows[1]);
				Assert.DoesNotContain("TextYouLose", shows[1]);
				Assert.StartsWith("main_menu", shows[2]);
				Assert.Contains("UI/Header/TextCoins: \"900\"", shows[2]);
				Assert.Contains("RoadToGlory/Level2\n", shows[2].Replace("\r", ""));
				JObject user = (JObject)run.Saved("usuari");
				Assert.Equal(900, (int)user["SoftCurrency"]);
				Assert.Equal(30, (int)user["HardCurrency"]);
				Assert.Equal((int)MatchResult.TypeResult.Gold, (int)user["CampaignResults"]["0"]["result"]);
				NoExceptions(output);

				// Retry from the results goes back to the match.
				string retry = run.Play("touch 360 640", "wait 1", "tap ButtonPlay", "wait 2", "tap Level1", "wait 2", "tap ButtonPlay", "wait 40",
					"tap ButtonRetry", "wait 3", "show");
				Assert.StartsWith("game_singleplayer", Shows(retry)[1]);
				Assert.DoesNotContain("MissionComplete", Shows(retry)[1]);
			}
		}

		[Fact]
		public void SwipesAndArrowsChangeTheCampaignShownWithItsOwnRoad() {
			using (GameRun run = new GameRun()) {
				run.Play(FirstLaunch);
				run.Progress(1);
				string[] shows = Shows(run.Play("touch 360 640", "wait 1", "tap ButtonPlay", "wait 2", "show", "tap ButtonLeft", "wait 3", "show",
					"swipe 100 640 600 640", "wait 3", "show"));
				Assert.Contains("TextCampaignName: \"Tutorial\"", shows[1]);
				Assert.Contains("slums_formenus/RoadToGlory/Level2\n", shows[1].Replace("\r", ""));
				Assert.Contains("TextCampaignName: \"Playground 1\"", shows[2]);
				Assert.Contains("streetNew_formenus/RoadToGlory/Level1", shows[2]);
				Assert.DoesNotContain("slums_formenus", shows[2]);
				Assert.Contains("TextCampaignName: \"Tutorial\"", shows[3]);
				Assert.DoesNotContain("streetNew_formenus", shows[3]);
			}
		}

		[Fact]
		public void PlayOnPlayerSelectLoadsTheMatchWithTheChosenPlayerAndSpendsItsLives() {
			using (GameRun run = new GameRun()) {
				run.Play(FirstLaunch);
				run.Progress(5);
				string output = run.Play("touch 360 640", "wait 1", "tap ButtonPlay", "wait 2", "tap Level1", "wait 2", "show", "tap ButtonPlay", "wait 3", "show");
				string[] shows = Shows(output);
				string name = (string)run.Saved("usuari")["userTeam"]["players"][0]["name"];
				Assert.Contains("PlayerSelect/TextName: \"" + name + "\"", shows[1]);
				Assert.StartsWith("game_singleplayer", shows[2]);
				Assert.Contains("UIGame/Header/TextLives: \"9/10\"", shows[2]);
				NoExceptions(output);
			}
		}

		[Fact]
		public void TheHiddenSequenceOnTheHomeScreenStartsTheTestMatch() {
			using (GameRun run = new GameRun()) {
				run.Play(FirstLaunch);
				string[] sequence = { "touch 100 1200", "touch 600 1200", "touch 600 100", "touch 100 100",
					"swipe 360 300 360 900", "swipe 360 900 360 300", "swipe 600 640 100 640", "swipe 100 640 600 640", "tap ButtonPlay", "wait 3", "show" };
				// Before the tutorial is finished, and with a wrong step, nothing starts.
				Assert.StartsWith("main_menu", Shows(run.Play(Then(new[] { "touch 360 640", "wait 1" }, sequence)))[1]);
				run.Progress(0);
				string[] wrong = (string[])sequence.Clone();
				wrong[5] = "swipe 360 300 360 900";
				Assert.StartsWith("main_menu", Shows(run.Play(Then(new[] { "touch 360 640", "wait 1" }, wrong)))[1]);
				string output = run.Play(Then(new[] { "touch 360 640", "wait 1" }, sequence));
				Assert.StartsWith("game_singleplayer", Shows(output)[1]);
				NoExceptions(output);
			}
		}
	}
}
