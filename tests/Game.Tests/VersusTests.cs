/*
 * Each test drives the game with typed command scripts, joining them with Then and passing them to
 * a GameRun. Play returns the run's text output, which Shows splits into the snapshots taken at
 * each "show" command. Saved reads the user's stored JSON. PhoneOf switches the device to another
 * user's id and name, so the next Play acts as that user against the same server state, which is
 * how one user's recorded match becomes another user's opponent. The asserts check the score line,
 * the multiplayer list rows and the saved level and currency.
 */
using System;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests {
	// Jobs 12 (versus and ghost opponents) and 24 (multiplayer), played from the start with typed commands.
	// The Facebook stand-in always logs in as Pat.
	public class VersusTests {
		/// <summary>
		/// These ids are the ones passed to PhoneOf and named in a sent challenge.
		/// </summary>
		const string Pat = "100000000000001", Jordan = "100000000000004";
		/// <summary>
		/// Every test starts here, on the multiplayer screen after the Facebook login. Tests that
		/// need the arcade or the events tap ButtonBack first.
		/// </summary>
		static readonly string[] LogIn = Then(FirstLaunch, "tap ButtonMultiplayer", "wait 1", "tap ButtonFacebook", "wait 3");
		/// <summary>
		/// This reopens multiplayer after a relaunch, where a touch first gets past the opening
		/// screen.
		/// </summary>
		static readonly string[] ToMultiplayer = { "touch 360 640", "wait 1", "tap ButtonMultiplayer", "wait 2" };

		[Fact]
		public void AGloryMatchPlaysBackTheRivalsRecordedGhostAndTheHigherScoreWins() {
			using (GameRun run = new GameRun()) {
				// Pat's first arcade match goes to the server with his shots recorded (8 points).
				run.Play(Then(LogIn, Then(new[] { "tap ButtonBack", "wait 1", "tap ButtonPlay", "wait 2", "tap Level1", "wait 2" }, TwoBaskets())));
				// From here on Jordan plays, and his glory rival is Pat's recorded match.
				run.PhoneOf(Jordan, "Jordan");
				string output = run.Play(Then(ToMultiplayer, "tap ButtonForGlory", "wait 1", "tap ButtonPlay", "wait 3", "touch 360 640", "wait 4",
					"swipe 360 300 360 620", "wait 4", "swipe 360 300 360 572", "wait 4", "swipe 360 300 360 746", "wait 4", "show",
					"wait 30", "show", "tap ButtonContinue", "wait 5", "show"));
				// Index 0 holds the output before the first show, so shows[1] is the first
				// snapshot.
				string[] shows = Shows(output);
				Assert.StartsWith("game_singleplayer_vs", shows[1]);
				// The score reads own points first: Jordan's three baskets make 15, against the
				// ghost's 8.
				Assert.Contains("UIGame/TextScore: \"15 - 8\"", shows[1]);
				Assert.Contains("XP/TextXP: \"+ 100 XP\"", shows[2]);
				Assert.Contains("XP/TextLevel: \"2\"", shows[2]);
				Assert.DoesNotContain("TextYouLose", shows[2]);
				Assert.Contains("MultiplayerRow(Clone)/TextRival: \"Pat\"", shows[3]);
				// The row in Jordan's list names Pat and keeps the final score.
				Assert.Contains("MultiplayerRow(Clone)/TextResult: \"15 - 8\"", shows[3]);
				JObject user = (JObject)run.Saved("usuari");
				Assert.Equal(2, (int)user["userTeam"]["players"][0]["level"]);
				// 900 after the arcade match, the entry fee paid and the pot of both fees won.
				Assert.Equal(1000, (int)user["SoftCurrency"]);
				NoExceptions(output);
			}
		}

		[Fact]
		public void ANewUsersGloryMatchIsLostToTheSeededFriendsGhostWithTheEntryFeeAndListed() {
			using (GameRun run = new GameRun()) {
				// Alex's first arcade match (6 points) waits on the server with its ghost.
				string output = run.Play(Then(LogIn, "tap ButtonForGlory", "wait 1", "tap ButtonPlay", "wait 3", "touch 360 640", "wait 4",
					"swipe 360 300 360 620", "wait 4", "show", "swipe 360 300 360 718", "wait 40", "show", "tap ButtonContinue", "wait 5", "show"));
				string[] shows = Shows(output);
				Assert.StartsWith("game_singleplayer_vs", shows[1]);
				// At the first show both sides have one basket.
				Assert.Contains("UIGame/TextScore: \"2 - 2\"", shows[1]);
				Assert.Contains("TextYouLose", shows[2]);
				Assert.Contains("MultiplayerRow(Clone)/TextRival: \"Alex\"", shows[3]);
				// By the end the ghost has reached Alex's 6, while the player stays at 2.
				Assert.Contains("MultiplayerRow(Clone)/TextResult: \"2 - 6\"", shows[3]);
				// The lost match leaves 500, against the 1000 of the won match above.
				Assert.Equal(500, (int)run.Saved("usuari")["SoftCurrency"]);
				NoExceptions(output);
			}
		}

		[Fact]
		public void TheSecondEventIsAVersusWhereTheComputerShootsAndScores() {
			// The server's clock a day past the first event's 30 days.
			using (GameRun run = new GameRun(DateTimeOffset.UtcNow.AddDays(31).ToUnixTimeSeconds())) {
				string output = run.Play(Then(LogIn, "tap ButtonBack", "wait 1", "tap ButtonEvents", "wait 2", "show", "tap ButtonPlay", "wait 2",
					"tap ButtonPlay", "wait 2", "touch 360 640", "wait 4", "swipe 360 300 360 620", "wait 4", "show", "swipe 360 300 360 718", "wait 40", "show"));
				string[] shows = Shows(output);
				Assert.Contains("EventActive/TextTitle: \"Beat the Bot\"", shows[1]);
				Assert.StartsWith("game_singleplayer_vs", shows[2]);
				Assert.Contains("UIGame/TextScore: \"2 - 6\"", shows[2]);
				// An event's results give its prize tier by the points, whatever the computer scored.
				Assert.Contains("MissionComplete/TextMission: \"Beat the Bot\"", shows[3]);
				// The loss still earns a medal.
				Assert.Contains("MissionComplete/MedalBronze", shows[3]);
				NoExceptions(output);
			}
		}

		[Fact]
		public void AChallengeSentToAFriendIsAnsweredAgainstItsGhostAndBothListsShowIt() {
			using (GameRun run = new GameRun()) {
				// ToggleSelect picks the friend and ButtonOk sends the challenge before Pat plays
				// two baskets.
				string output = run.Play(Then(LogIn, Then(new[] { "tap ButtonForFun", "wait 2", "tap ToggleSelect", "tap ButtonOk", "wait 2" },
					Then(TwoBaskets(), "tap ButtonContinue", "wait 5", "show"))));
				string[] shows = Shows(output);
				Assert.Contains("AppRequest 'Match challenge' (new_friend_match) to " + Jordan, output);
				Assert.Contains("MultiplayerRow(Clone)/TextRival: \"Jordan\"", shows[1]);
				// The result text is empty while the challenge is unanswered.
				Assert.Contains("MultiplayerRow(Clone)/TextResult: \"\"", shows[1]);

				run.PhoneOf(Jordan, "Jordan");
				output = run.Play(Then(ToMultiplayer, "show", "tap ButtonAnswer", "wait 1", "tap ButtonPlay", "wait 3", "touch 360 640", "wait 4",
					"swipe 360 300 360 620", "wait 7", "show", "wait 40", "tap ButtonContinue", "wait 5", "show"));
				shows = Shows(output);
				Assert.Contains("MultiplayerRow(Clone)/TextRival: \"Pat\"", shows[1]);
				Assert.Contains("MultiplayerRow(Clone)/ButtonAnswer", shows[1]);
				Assert.StartsWith("game_singleplayer_vs", shows[2]);
				// Jordan's one basket makes 2, against Pat's recorded 8.
				Assert.Contains("UIGame/TextScore: \"2 - 8\"", shows[2]);
				// Once answered, the challenge leaves Jordan's list.
				Assert.DoesNotContain("MultiplayerRow", shows[3]);
				NoExceptions(output);

				// Switching back shows the same challenge from Pat's side.
				run.PhoneOf(Pat, "Pat");
				shows = Shows(run.Play(Then(ToMultiplayer, "show")));
				Assert.Contains("MultiplayerRow(Clone)/TextRival: \"Jordan\"", shows[1]);
				Assert.Contains("MultiplayerRow(Clone)/TextResult: \"2 - 1\"", shows[1]);
			}
		}
	}
}
