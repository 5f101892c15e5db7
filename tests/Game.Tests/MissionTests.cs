/*
 * Checks daily missions and achievements by running the game and reading the shown lines and saved
 * state, and calls the game-services code in-process for a best score made while signed out. The
 * mission test seeds the saved missions with Row, which parses a CSV row and sets its progress,
 * before the match is played. The achievement test taps ButtonFacebook in a separate launch first.
 * The end-to-end tests split the printed output by scene and read saved JSON through
 * GameRun.Saved.
 */
using System.Text.RegularExpressions;
using HeadlessUnity.Android;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests {
	// Jobs 16 and 17: daily missions and achievements, played from the start with typed commands.
	public class MissionTests {
		// Level 1 of the road again, for a user past the tutorial: a good shot from the start spot, a fire
		// ball whose coach tip is closed.
		static readonly string[] MatchOfLevel1 = { "touch 360 640", "wait 1", "tap ButtonPlay", "wait 2", "tap Level1", "wait 2",
			"tap ButtonPlay", "wait 2", "touch 360 640", "wait 4", "swipe 360 300 360 620", "wait 2", "tap ButtonCoachOk" };
		static readonly string[] ToMenu = { "tap ButtonContinue", "wait 1", "tap ButtonContinue", "wait 5" };

		static Mission Row(string csv, int value) {
			Mission m = new Mission().ParseFromCSVRow(csv);
			m.currentValue = value;
			return m;
		}

		[Fact]
		public void AMatchAdvancesTheDaysMissionsAndACompletedOnePaysItsWheelBallOnce() {
			using (GameRun run = new GameRun()) {
				string first = run.Play(Then(FirstLaunch, "tap ButtonMissions", "wait 1", "show"));
				// On a first launch the missions footer lists three missions, each at 0 of its
				// target.
				Assert.Equal(3, Regex.Matches(first, @"FooterMissions/TextMission\d: "".+ 0/\d+""").Count);

				// Earlier games of the day left 3 points on a one-game mission and on an all-games one.
				run.Progress(1);
				run.Save("missions", JArray.FromObject(new[] { Row("1,TotalPointsInGame,5,Plata,", 3), Row("5,TotalPointsOverall,5,Plata,", 3),
					Row("8,NumberShots3InOverall,20,Oro,", 0) }));
				// Shows follow the results, the menu with its popup, the menu after ButtonOk, and
				// the menu after ButtonClaim2 is tapped twice; the second tap is meant to find no
				// button.
				string output = run.Play(Then(Then(MatchOfLevel1, "wait 40", "show"),
					Then(ToMenu, "show", "tap ButtonOk", "wait 1", "show", "tap ButtonClaim2", "tap ButtonClaim2", "show")));
				// The match score is read from the results so that the mission texts can be
				// checked whatever the match scored.
				int score = int.Parse(Regex.Match(output, @"MissionComplete/TextScore: ""(\d+)""").Groups[1].Value);
				// Split on main_menu, [1] is the menu with the popup, [2] the menu after ButtonOk,
				// and [3] the menu after the claims.
				string[] shows = output.Split("scene main_menu");
				Assert.Contains("Popup/Panel/Title: \"Mission complete!\"", shows[1]);
				// The one-game mission shows only this match's score, while the all-games mission
				// adds it to the 3 seeded earlier.
				Assert.Contains("TextMission1: \"Scorer: Score the target number of points in a single game. " + score + "/5\"", shows[2]);
				Assert.Contains("TextMission2: \"Point collector: Score the target number of points over all your games. " + (3 + score) + "/5\"", shows[2]);
				Assert.DoesNotContain("ButtonClaim1", shows[2]);
				Assert.Contains("FooterMissions/ButtonClaim2", shows[2]);
				Assert.Contains("TextSilverBalls: \"1\"", shows[3]);
				Assert.DoesNotContain("ButtonClaim2", shows[3]);
				Assert.Contains("tap: no active button named ButtonClaim2", output);
				JToken missions = run.Saved("missions");
				// The first mission stays incomplete, so this match alone scored under 5, while 3
				// plus the score completed the second, whose claim button is the only one shown.
				Assert.False((bool)missions[0]["isCompleted"]);
				Assert.True((bool)missions[1]["claimedReward"]);
				// One silver ball is shown and saved although ButtonClaim2 was tapped twice.
				Assert.Equal(1, (int)run.Saved("usuari")["BadRouletteBalls"]);
				NoExceptions(first + output);
			}
		}

		[Fact]
		public void ABasketAtTheBuzzerShowsItsAchievementWhoseGemIsCollectedFromTheList() {
			using (GameRun run = new GameRun()) {
				run.Play(FirstLaunch);
				run.Progress(1);
				// A score is ranked on the server, against the user's best, only for a Facebook user.
				run.Play("touch 360 640", "wait 1", "tap ButtonOptions", "tap ButtonFacebook", "wait 2");
				string output = run.Play(Then(Then(MatchOfLevel1, "wait 26.5", "swipe 360 300 360 718", "wait 4", "show", "wait 40"),
					Then(ToMenu, "tap ButtonCoachOk", "tap ButtonBack", "tap ButtonAchievements", "wait 1", "show", "tap ButtonCollect", "wait 1", "show")));
				// [1] is the show right after the last-second basket, [2] the achievements list
				// and [3] the list after ButtonCollect.
				string[] shows = output.Replace("\r", "").Split("scene ");
				Assert.Contains("Popup/AchievementAlert/Heading: \"Buzzer beater\"", shows[1]);
				string row = @"TextTitle: ""Buzzer beater""\n.*TextDescription.*\n.*TextReward: ""1""\n.*TextDone: ""Done""\n";
				Assert.Matches(row + ".*ButtonCollect", shows[2]);
				// The gem count read from the list before collecting must rise by exactly one.
				Assert.Contains("TextGems: \"" + (int.Parse(Regex.Match(shows[2], @"TextGems: ""(\d+)""").Groups[1].Value) + 1) + "\"", shows[3]);
				Assert.Matches(row + ".*TextPaid: \"Collected\"", shows[3]);
				Assert.DoesNotContain("ButtonCollect", shows[3]);
				Assert.Contains("[GameServices] achievement " + Logros.BuzzerBeater + " unlocked", output);
				Assert.Equal(Logros.LOGRO_STATE_PAID, (int)run.Saved("usuari")["LogrosDone"][Logros.BuzzerBeater]);
				NoExceptions(output);
			}
		}

		[Fact]
		public void ABestScoreMadeWhileSignedOutIsSentOnceSignedIn() {
			// A fresh save folder means the pendingBestScore key starts absent in this process's
			// PlayerPrefs.
			OpenPrefs(TestSetup.TempDir("save"));
			new GameObject("GameServices").AddComponent<GameServicesSwipe2>();
			GameServicesBase.inicializar();
			UnityActivity games = UnityPlayer.currentActivity;
			games.signOutGames();
			GameServicesBase.sendScore(120, GameServicesSwipe2.GLOBAL_LEADERBOARD);
			games.signInGames();
			GameServicesBase.sendScore(90, GameServicesSwipe2.GLOBAL_LEADERBOARD);
			// The 120 sent while signed out reaches the leaderboard after sign-in, and the later,
			// lower 90 does not replace it.
			Assert.Equal(120, games.scores[GameServicesSwipe2.GLOBAL_LEADERBOARD]);
			Assert.False(PlayerPrefs.HasKey("pendingBestScore"));
		}
	}
}
