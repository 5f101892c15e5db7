using System;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests {
	// Jobs 13 (power-ups), 14 (pause) and 22 (boosts), played from the start with typed commands by a
	// user who finished the tutorial (fire balls come only then).
	public class PowerTests {
		static readonly string[] ToPlayerSelect = { "touch 360 640", "wait 1", "tap ButtonPlay", "wait 2", "tap Level1", "wait 2" };
		// Play, the loading, the intro skipped and the goal countdown.
		static readonly string[] Play = { "tap ButtonPlay", "wait 2", "touch 360 640", "wait 4" };

		[Fact]
		public void AScoredFireBallStartsTheBonusPowerThatMultipliesTheNextBasketAndEndsAfterItsTime() {
			using (GameRun run = new GameRun()) {
				run.Play(FirstLaunch);
				run.Progress(0);
				JObject user = (JObject)run.Saved("usuari");
				user["userTeam"]["players"][0]["activePowers"][0] = JObject.FromObject(PowerUpData.powerUps[3]);
				run.Save("usuari", user);

				// The first ball is a fire ball: scored, the coach explains it, the slot spins into the power.
				string output = run.Play(Then(ToPlayerSelect, Then(Play, "swipe 360 300 360 620", "wait 2", "show", "tap ButtonCoachOk", "wait 3", "show",
					"swipe 360 300 360 718", "wait 3", "show", "wait 4", "show")));
				string[] shows = Shows(output);
				Assert.Contains("Scoring with a fire ball earns you a power-up", shows[1]);
				Assert.Contains("UIGame/Powers/TextSlot1: \"BONUS 6\"", shows[2]);
				// A three-pointer at the streak's x2, doubled by the power level 1: 2 + 12.
				Assert.Contains("UIGame/TextScore: \"14\"", shows[3]);
				Assert.Contains("UIGame/Powers/TextSlot1: \"\"", shows[4]);
				NoExceptions(output);
			}
		}

		[Fact]
		public void TheFreeThrowPowerSendsThePlayerToTheFreeThrowSpotWhereABasketCountsOneAndItsSecondsRunOut() {
			using (GameRun run = new GameRun()) {
				// A new user who skips the tutorial: the player's power is the Free throw; the first ball is a fire ball.
				// The next shot (missed) sends the player to the free-throw spot, from where he shoots.
				string output = run.Play(Then(new[] { "wait 5", "tap ButtonSkip", "wait 3" }, Then(ToPlayerSelect, Then(Play,
					"swipe 360 300 360 620", "wait 5", "show", "swipe 360 300 360 620", "wait 4", "swipe 360 300 360 600", "wait 3", "show", "wait 2", "show"))));
				string[] shows = Shows(output);
				Assert.Contains("UIGame/Powers/TextSlot1: \"FREE THROW 5\"", shows[1]);
				Assert.Contains("UIGame/TextScore: \"3\"", shows[2]);
				Assert.Contains("UIGame/Powers/TextSlot1: \"FREE THROW 1\"", shows[2]);
				Assert.Contains("UIGame/Powers/TextSlot1: \"\"", shows[3]);
				Assert.DoesNotContain("MissionComplete", shows[3]);
				NoExceptions(output);
			}
		}

		[Fact]
		public void TheSpeedPowersAfterImageOfAModelWithoutHairMeshesShowsItsBody() {
			// In-process: an after-image (PlayerModel.Init, SetGhostEffect) of a model with a known hair and no hair meshes.
			God.itemCollection = ItemCollection.loadFromResources("player_items", null);
			PlayerModel ghost = new GameObject("Ghost").AddComponent<PlayerModel>();
			ghost.hairs = new MeshRenderer[0];
			ghost.hair = 2;
			ghost.Init(new GameObject("Player").AddComponent<Animator>());
			ghost.SetGhostEffect(0.2f);
			Assert.True(ghost.renderer.enabled);
		}

		[Fact]
		public void PauseStopsTheClockContinueResumesItRetrySpendsLivesAndExitGoesToTheMenu() {
			using (GameRun run = new GameRun()) {
				run.Play(FirstLaunch);
				// The second mission of the second campaign: a 40 s clock, one life.
				run.Progress(6);
				string[] toMatch = Then(new[] { "touch 360 640", "wait 1", "tap ButtonPlay", "wait 2", "tap Level2", "wait 2" }, Play);
				string paused = run.Play(Then(toMatch, "tap ButtonPause", "wait 50", "show", "tap ButtonContinue", "wait 46", "show"));
				string[] shows = Shows(paused);
				Assert.Contains("Pause/Panel/ButtonContinue", shows[1]);
				Assert.DoesNotContain("MissionComplete", shows[1]);
				Assert.Contains("MissionComplete/TextLabelScore", shows[2]);

				string left = run.Play(Then(toMatch, "tap ButtonPause", "tap ButtonRetry", "wait 3", "show",
					"touch 360 640", "wait 4", "tap ButtonPause", "tap ButtonExit", "tap ButtonOk", "wait 3", "show"));
				shows = Shows(left);
				Assert.StartsWith("game_singleplayer", shows[1]);
				Assert.Contains("UIGame/Header/TextLives: \"7/10\"", shows[1]);
				Assert.StartsWith("main_menu", shows[2]);
				Assert.Contains("[Ads] interstitial interstitial_pause_exit shown", left);
				Assert.Equal(7, (int)run.Saved("usuari")["lifes"]);
				NoExceptions(paused + left);
			}
		}

		[Fact]
		public void ATwoTimesBoostBoughtWithGemsDoublesTheMatchPointsAndIsUsedUp() {
			using (GameRun run = new GameRun()) {
				run.Play(FirstLaunch);
				run.Progress(0);
				// Without gems the purchase opens the gem shop; a promo code then gives 20.
				string output = run.Play(Then(ToPlayerSelect, "tap ButtonBuy2x", "tap ButtonOk", "wait 1", "show", "tap ButtonClose",
					"tap ButtonOptions", "type InputPromoCode HARD20", "tap ButtonPromoCode", "wait 2", "key Escape", "wait 1",
					"tap ButtonPlay", "wait 2", "tap Level1", "wait 2", "tap ButtonBuy2x", "tap ButtonOk", "wait 1", "show",
					"tap ButtonPlay", "wait 2", "touch 360 640", "wait 4", "swipe 360 300 360 620", "wait 4", "show"));
				string[] shows = Shows(output);
				Assert.Contains("Popup/Shop/ButtonPack1", shows[1]);
				Assert.Contains("Boost2x/TextCount: \"1\"", shows[2]);
				Assert.Contains("ButtonEquip2x/Active/Text: \"Equipped\"", shows[2]);
				Assert.Contains("UIGame/TextScore: \"4\"", shows[3]);
				JToken user = run.Saved("usuari");
				Assert.Equal(0, (int)user["Items"][0]["Quantity"]);
				Assert.Equal(13, (int)user["HardCurrency"]);
				NoExceptions(output);
			}
		}
	}
}
