using System;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests {
	// Jobs 10 and 11: the one on one match of the road's fifth level (first to 5 points against the
	// computer) and the replay after a score, played from the start with typed commands.
	public class OneOnOneTests {
		// From the home screen of a user who won the first four levels: the road, level 5, player
		// select; the match starts with the user's walk-in to the top of the key.
		static readonly string[] ToMatch = { "touch 360 640", "wait 1", "tap ButtonPlay", "wait 2", "tap Level5", "wait 2", "tap ButtonPlay", "wait 2" };
		// The right length from the top of the key, 6.5 m out: three points.
		const string ThreePointer = "swipe 360 300 360 730";

		static string[] Shows(GameRun run, params string[] commands) {
			run.Play(FirstLaunch);
			run.Progress(4);
			string output = run.Play(Then(ToMatch, commands));
			NoExceptions(output);
			return GameRun.Shows(output);
		}

		[Fact]
		public void TheUserScoresTheComputerAnswersAndTheFirstToFiveWins() {
			using (GameRun run = new GameRun()) {
				string[] shows = Shows(run, "show", "wait 4", ThreePointer, "wait 5", "show", "touch 360 640", "wait 16", "show",
					"touch 360 640", "wait 4", ThreePointer, "wait 15", "show", "tap ButtonContinue", "wait 1", "show",
					"tap ButtonCancel", "wait 5", "show");
				Assert.StartsWith("game_oneonone", shows[1]);
				Assert.Contains("UIGame/TextScore: \"0 - 0\"", shows[1]);
				Assert.Contains("UIGame/TextScore: \"3 - 0\"", shows[2]);
				Assert.Contains("UIGame/TextScore: \"3 - 3\"", shows[3]);
				Assert.Contains("MissionComplete/TextScore: \"6\"", shows[4]);
				Assert.Contains("MedalGold/Text", shows[4]);
				Assert.DoesNotContain("TextYouLose", shows[4]);
				// Winning the first road's last level offers a new player.
				Assert.Contains("Popup/Panel/Title: \"New player available\"", shows[5]);
				Assert.StartsWith("main_menu", shows[6]);
				Assert.Contains("TextCampaignName: \"Playground 1\"", shows[6]);
				JObject result = (JObject)run.Saved("usuari")["CampaignResults"]["4"];
				Assert.Equal(6, (int)result["Res1"]);
				Assert.Equal(3, (int)result["Res2"]);
				Assert.Equal((int)MatchResult.TypeResult.Gold, (int)result["result"]);
			}
		}

		[Fact]
		public void AfterAScoreTheReplayPlaysThenTheOtherTeamAttacksAndATapSkipsIt() {
			using (GameRun run = new GameRun()) {
				string[] shows = Shows(run, "wait 4", ThreePointer, "wait 4", "show", "wait 2.5", "show", "wait 1.5", "show",
					"wait 16", "show", "touch 360 640", "show");
				// The possession clock stands while the replay of the user's basket plays: its 3.3 s of
				// play, slowed to 0.85, are over 4 s after it starts, and the computer gets a new possession.
				Assert.Contains("UIGame/TextScore: \"3 - 0\"", shows[1]);
				Assert.Contains("UIGame/TextPossession: \"18\"", shows[1]);
				Assert.Contains("UIGame/TextPossession: \"18\"", shows[2]);
				Assert.Contains("UIGame/TextPossession: \"24\"", shows[3]);
				// It attacks and scores; a tap skips its replay and the user attacks.
				Assert.Contains("UIGame/TextScore: \"3 - 3\"", shows[4]);
				Assert.Contains("UIGame/TextPossession: \"13\"", shows[4]);
				Assert.Contains("UIGame/TextPossession: \"24\"", shows[5]);
			}
		}
	}
}
