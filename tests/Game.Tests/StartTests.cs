/*
 * Plays whole launches of the game through GameRun with typed commands, then checks both the
 * printed output and the saved user. It covers the user created on the first launch and loaded on
 * the next, and the created player's look, name and number. It also covers play time across
 * scenes, the rate prompt's timing and kept answer, and the back key. Each further Play on the
 * same run starts the game again on the data the last one left. Save and Saved write and read
 * saved keys between launches.
 */
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests {
	// Jobs 1, 2, 30 and 31, played from the start with typed commands.
	public class StartTests {
		[Fact]
		public void FirstLaunchCreatesAndSavesTheUserAndTheNextLaunchLoadsIt() {
			using (GameRun run = new GameRun()) {
				string first = run.Play(Then(FirstLaunch, "show"));
				Assert.Contains("[GameServices] signed in", first);
				Assert.Contains("scene main_menu", first);
				Assert.Contains("Text UI/Header/TextLives: \"10/10\"", first);
				JToken user = run.Saved("usuari");
				Assert.NotNull(user);
				string name = (string)user["userTeam"]["players"][0]["name"];

				string second = run.Play("touch 360 640", "wait 1", "show", "tap ButtonTeam", "wait 1", "show");
				// The first scene reached on the second launch must be the menu, so no new player
				// is created.
				Assert.StartsWith("scene main_menu", second.Substring(second.IndexOf("scene ")));
				Assert.DoesNotContain("[GameServices] signed in", second);
				Assert.Contains("\"" + name + "\"", second);
				// An unchanged saveName shows that the saved user was loaded, not replaced.
				Assert.Equal((string)user["saveName"], (string)run.Saved("usuari")["saveName"]);
				NoExceptions(first + second);
			}
		}

		[Fact]
		public void TheCreatedPlayerIsSavedWithItsLookNameAndNumber() {
			using (GameRun run = new GameRun()) {
				string output = run.Play("wait 5", "tap ButtonCoachOk", "tap ButtonFemale", "tap ButtonBlack",
					"type InputName Ann", "type InputNumber 23", "tap ButtonContinue", "wait 3", "show");
				JToken player = run.Saved("usuari")["userTeam"]["players"][0];
				Assert.Equal("Ann", (string)player["name"]);
				Assert.Equal("23", (string)player["numero"]);
				Assert.False((bool)player["avatar"]["isMale"]);
				Assert.True((bool)player["avatar"]["isBlack"]);
				Assert.Contains("scene main_menu", output);
				NoExceptions(output);
			}
		}

		[Fact]
		public void PlayTimeCountsOnInEachNewScene() {
			using (GameRun run = new GameRun()) {
				// Half a minute on the menu, then half a minute on the wheel, a scene of its own.
				run.Play(Then(FirstLaunch, "wait 30", "tap ButtonMissions", "wait 1", "tap ButtonRoulette", "wait 31"));
				// The three waits add 62 seconds across the menu and the wheel's own scene; the
				// range leaves room for the launch and loading time around them.
				Assert.InRange((int)run.Saved("swipe2 - gameTotalSpentTime"), 55, 80);
			}
		}

		[Fact]
		public void RatePromptComesAfterTwelveMinutesAndAGoodAnswerIsKept() {
			using (GameRun run = new GameRun()) {
				// The saved play time, as if the user had played that long.
				run.Save("swipe2 - gameTotalSpentTime", 700);
				string first = run.Play(Then(FirstLaunch, "wait 20", "show", "tap ButtonGood", "wait 2", "show"));
				string[] shows = first.Split("scene main_menu");
				// There are two main-menu dumps: shows[1] holds the prompt, and shows[2] the menu
				// after the GOOD answer.
				Assert.Equal(3, shows.Length);
				Assert.Contains("BoxRate/ButtonGood", shows[1]);
				Assert.Contains("[Native] store page opened", shows[1]);
				Assert.DoesNotContain("BoxRate", shows[2]);

				// Past the second prompt's time, a kept GOOD answer asks no more.
				run.Save("swipe2 - gameTotalSpentTime", 3000);
				string later = run.Play("touch 360 640", "wait 5", "show");
				Assert.DoesNotContain("BoxRate", later);
				NoExceptions(first + later);
			}
		}

		[Fact]
		public void RatePromptComesAgainWhenItWasPutOff() {
			using (GameRun run = new GameRun()) {
				run.Save("swipe2 - gameTotalSpentTime", 700);
				run.Play(Then(FirstLaunch, "wait 20", "tap ButtonLater", "wait 2"));
				// After Later, the same jump to 3000 seconds, which asks nothing once GOOD is
				// kept, brings the prompt back.
				run.Save("swipe2 - gameTotalSpentTime", 3000);
				string later = run.Play("touch 360 640", "wait 5", "show");
				Assert.Contains("BoxRate/ButtonGood", later);
			}
		}

		[Fact]
		public void BackKeyClosesPopupsGoesBackAndAsksToQuitOnTheHomeScreen() {
			using (GameRun run = new GameRun()) {
				// Escape is pressed first on the coach's welcome in character creation, then on
				// the options, then on the home screen, whose quit question Ok confirms.
				string output = run.Play("wait 5", "key Escape", "wait 1", "show", "tap ButtonContinue", "wait 3",
					"tap ButtonOptions", "wait 1", "key Escape", "wait 1", "show", "key Escape", "wait 1", "show", "tap ButtonOk", "wait 1", "show");
				string[] shows = Shows(output);
				Assert.StartsWith("CreateCharScene", shows[1]);
				Assert.DoesNotContain("ButtonCoachOk", shows[1]);
				Assert.Contains("ButtonContinue", shows[1]);
				Assert.StartsWith("main_menu", shows[2]);
				Assert.Contains("UI/Body/Arcade/ButtonPlay", shows[2]);
				Assert.Contains("\"Do you want to quit the game?\"", shows[3]);
				Assert.Contains("Application.Quit", output);
				// Three dumps, and nothing follows the confirmed quit.
				Assert.Equal(4, shows.Length);
				NoExceptions(output);
			}
		}
	}
}
