using Newtonsoft.Json.Linq;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests {
	// Job 29: the tutorial, played from the first launch with typed commands, one launch a phase.
	public class TutorialTests {
		const string Ok = "tap ButtonCoachOk", Tap = "touch 360 640", Up = "swipe 360 300 360 730", Down = "swipe 360 900 360 500",
			Left = "swipe 500 640 200 640", Right = "swipe 200 640 500 640";

		// From the home screen after a launch, the road's level n and its player select.
		static string[] ToLevel(int n, params string[] more) {
			return Then(new[] { Tap, "wait 1", "tap ButtonPlay", "wait 2", "tap Level" + n, "wait 2" }, more);
		}

		static readonly string[][] Phases = {
			// The first shoot contest (its swipe hint, its Continue hint) is won: the arcade phase.
			Then(Then(FirstLaunch, "tap ButtonPlay", "wait 2", "tap Level1", "wait 2"),
				Then(TwoBaskets(), "tap ButtonContinue", "wait 1", "tap ButtonContinue", "wait 5")),
			// Player select gives a free boost; the second mission won.
			ToLevel(2, "tap ButtonEquip2x", "show", "tap ButtonPlay", "wait 2", Tap, "wait 4", "swipe 360 300 360 620", "wait 40",
				"tap ButtonContinue", "wait 5"),
			// The third: its XP tile tops the player up to level 2.
			ToLevel(3, "tap ButtonPlay", "wait 2", Tap, "wait 4", "swipe 360 300 360 620", "wait 4", "swipe 360 300 360 560", "wait 40",
				"show", "tap ButtonContinue", "wait 1", "tap ButtonContinue", "wait 5"),
			// The item phase: the team, the player, a jersey of level 2 (free here), back twice.
			new[] { Tap, "wait 1", "tap ButtonTeam", "wait 1", "tap ButtonPlayer1", "wait 1", "tap ButtonShirt", "tap ButtonRight", "show",
				"tap ButtonBuyItem", "wait 1", "tap ButtonBack", "wait 1", "tap ButtonBack", "wait 1" },
			// The three-point contest.
			ToLevel(4, "tap ButtonPlay", "wait 2", Tap, "wait 4", Up, "wait 2.2", Up, "wait 2.2", Up, "wait 45", "tap ButtonContinue", "wait 5"),
			// The boss one-on-one: each coach popup teaches a move (drive, fake, shot, defence, block, drive and dunk,
			// cut off, hold), the opponent's moves are scripted; then the match is finished alone.
			ToLevel(5, "tap ButtonPlay", "wait 6", "show", Ok, "wait 2", Left, "wait 2.5", Right, "wait 2.5", Ok, "wait 2", Tap, "wait 2",
				Ok, "wait 2", Up, "wait 8", Tap, "wait 4", Ok, "wait 2", Left, "wait 2", Right, "wait 1.5", Ok, "wait 0.5", Up, "wait 6",
				Tap, "wait 3", Ok, "wait 2", Right, "wait 3", Ok, "wait 2", Up, "wait 8", Tap, "wait 3", Ok, "wait 2", Right, "wait 3",
				Ok, "wait 1", Down, "wait 5", "show", Ok, "wait 33", Up, "wait 8", "tap ButtonContinue", "wait 5"),
			// The new member: the team, the draft, the bronze player bought.
			new[] { Tap, "wait 1", "tap ButtonTeam", "wait 1", "tap ButtonDraft", "wait 1", "tap ButtonBronze", "wait 2", "show" } };

		[Fact]
		public void ANewUserIsGuidedThroughEveryPhaseAndARestartContinuesIt() {
			using (GameRun run = new GameRun()) {
				string[] outputs = new string[Phases.Length];
				for (int i = 0; i < Phases.Length; i++) {
					outputs[i] = run.Play(Phases[i]);
					// The phase after T_FASE1, T_FASE2_ARCADE ... up to T_FINISHED after the last.
					Assert.Equal((Tutorial.ETutorialState)(i + 1), (Tutorial.ETutorialState)(int)run.Saved("usuari")["tutorialState"]);
				}
				Assert.Contains("Boost2x/TextCount: \"1\"", outputs[1]);
				Assert.Contains("XP/TextXP: \"+ 100 XP\"", outputs[2]);
				Assert.Contains("FooterPlayerEdit/ButtonBuyItem/Text: \"300\"", outputs[3]);
				Assert.Contains("Coach/Bubble/Text: \"Time for one-on-one!", outputs[5]);
				Assert.Contains("Coach/Bubble/Text: \"Well done! Now finish the match on your own.", outputs[5]);
				Assert.Contains("Team/TextTeamCount: \"2/5\"", outputs[6]);
				JObject user = (JObject)run.Saved("usuari");
				Assert.Equal(2, (int)user["userTeam"]["players"][0]["level"]);
				Assert.Equal(5, (int)user["userTeam"]["players"][0]["avatar"]["shirtNumber"]);
				Assert.Equal(300, (int)user["SoftCurrency"]);
				NoExceptions(string.Concat(outputs));
			}
		}

		[Fact]
		public void SkipOnTheFirstCoachPopupFinishesTheTutorialAndOpensTheArcade() {
			using (GameRun run = new GameRun()) {
				string output = run.Play("wait 5", "tap ButtonSkip", "wait 3", "show");
				Assert.Contains("scene main_menu", output);
				Assert.Contains("UI/Body/Arcade/ButtonPlay", output);
				Assert.Equal((int)Tutorial.ETutorialState.T_FINISHED, (int)run.Saved("usuari")["tutorialState"]);
				NoExceptions(output);
			}
		}
	}
}
