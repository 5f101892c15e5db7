using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests {
	// Job 9: the three-point contest of the road's fourth level, from player select to the results.
	public class ThreePointTests {
		// The right length from a rack's spot, 6.2 m from the basket.
		const string Swipe = "swipe 360 300 360 730";

		[Fact]
		public void RackBallsScoreTheirValueAndTheResultsComeWhenTheRacksAreEmpty() {
			using (GameRun run = new GameRun()) {
				run.Play(FirstLaunch);
				run.Progress(3);
				// Level 4 with 12 attempts: two balls a rack (12 / 5), a plain one and then the striped one.
				JArray arcade = (JArray)run.Saved("arcade");
				arcade[0]["Matches"][3]["MatchData"]["Objectiu"]["objective"]["intents"] = new JObject { ["type"] = 1, ["intentsRestriction"] = 12 };
				run.Save("arcade", arcade);

				List<string> commands = new List<string> { "touch 360 640", "wait 1", "tap ButtonPlay", "wait 2", "tap Level4", "wait 2", "tap ButtonPlay",
					"wait 2", "touch 360 640", "wait 4", Swipe, "wait 2.2", "show", Swipe, "wait 3.6", "show" };
				// The other four racks: the player walks to the next one after the second ball.
				for (int i = 0; i < 4; i++) commands.AddRange(new[] { Swipe, "wait 2.2", Swipe, "wait 3.6" });
				commands.AddRange(new[] { "show", "wait 2", "show", "wait 3", "tap ButtonContinue", "wait 3" });
				string output = run.Play(commands.ToArray());
				string[] shows = Shows(output);

				Assert.StartsWith("game_3p", shows[1]);
				Assert.Contains("UIGame/TextScore: \"1\"", shows[1]);
				Assert.Contains("UIGame/TextScore: \"3\"", shows[2]);
				Assert.Contains("UIGame/TextScore: \"15\"", shows[3]);
				Assert.DoesNotContain("MissionComplete", shows[3]);
				// Some seconds are still left on the 40 s clock: the empty racks ended the contest.
				Assert.Contains("MissionComplete/Footer/Buttons/ButtonContinue", shows[4]);
				JToken result = run.Saved("usuari")["CampaignResults"]["3"];
				Assert.Equal(15, (int)result["Res1"]);
				Assert.Equal((int)MatchResult.TypeResult.Gold, (int)result["result"]);
				NoExceptions(output);
			}
		}
	}
}
