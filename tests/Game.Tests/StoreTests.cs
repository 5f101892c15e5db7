using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests {
	// Jobs 15 (lives) and 19 (currency and shop), played from the start with typed commands.
	public class StoreTests {
		// The first match of the second campaign (playground 1: one life).
		static readonly string[] PickMatch = { "touch 360 640", "wait 3", "tap ButtonPlay", "wait 2", "tap Level1", "wait 2" };

		[Fact]
		public void MatchesSpendLivesThatComeBackWithTimeAndWithNoneLeftThePopupOffersGemsThenAVideo() {
			using (GameRun run = new GameRun()) {
				run.Play(FirstLaunch);
				run.Progress(5);
				// No lives left a life's time and ten seconds ago: one has come back.
				long now = DateTimeOffset.Now.ToUnixTimeSeconds();
				JToken user = run.Saved("usuari");
				user["lifes"] = 0;
				user["lifesCheckin"] = now - God.timePerLife - 10;
				run.Save("usuari", user);

				string played = run.Play(Then(PickMatch, "show", "tap ButtonPlay", "wait 2", "show"));
				Assert.Contains("Text UI/Header/TextLives: \"1/10\"", played);
				Assert.Matches("TextLivesTime: \"4m [45]\\ds\"", played);
				Assert.Contains("scene game_singleplayer", played);
				Assert.Equal(0, (int)run.Saved("usuari")["lifes"]);

				string popup = run.Play(Then(PickMatch, "tap ButtonPlay", "wait 1", "show", "tap ButtonCancel", "wait 30",
					"tap ButtonPlay", "wait 1", "show", "tap ButtonVideo", "wait 1", "show"));
				string[] shows = popup.Split("scene main_menu");
				Assert.Contains("BoxLifes/ButtonBuy", shows[1]);
				Assert.Contains("\"Out of lives\"", shows[1]);
				Assert.Contains("BoxLifes/ButtonVideo", shows[2]);
				Assert.Contains("[Ads] rewarded video GetLifeVideo watched", popup);
				Assert.Contains("TextLives: \"1/10\"", shows[3]);
				user = run.Saved("usuari");
				Assert.Equal(1, (int)user["lifes"]);
				Assert.Equal(1, (int)user["givenLifes"]);
				NoExceptions(played + popup);
			}
		}

		[Fact]
		public void PurchasesAndTheConversionLowerTheSavedBalancesForGoodAndAnUnpaidGemPackGrantsNothing() {
			using (GameRun run = new GameRun()) {
				run.Play(FirstLaunch);
				JToken user = run.Saved("usuari");
				user["tutorialState"] = (int)Tutorial.ETutorialState.T_FINISHED;
				run.Save("usuari", user);

				// 20 gems from a promo code, a bronze player for the 600 coins, another paid with 18 gems.
				string bought = run.Play("touch 360 640", "wait 3", "tap ButtonOptions", "wait 1", "type InputPromoCode HARD20",
					"tap ButtonPromoCode", "wait 2", "key Escape", "wait 1", "tap ButtonTeam", "wait 1",
					"tap ButtonDraft", "wait 2", "tap ButtonBronze", "wait 2", "tap ButtonDraft", "wait 2", "tap ButtonBronze", "wait 1", "show",
					"tap ButtonOk", "wait 1", "show");
				string[] shows = bought.Split("scene main_menu");
				Assert.Contains("TextCoins: \"0\"", shows[1]);
				Assert.Contains("BoxConversion/CostHard: \"+   18\"", shows[1]);
				Assert.Contains("TextGems: \"2\"", shows[2]);
				user = run.Saved("usuari");
				Assert.Equal(0, (int)user["SoftCurrency"]);
				Assert.Equal(2, (int)user["HardCurrency"]);
				Assert.Equal(3, user["userTeam"]["players"].Count(p => p.Type != JTokenType.Null));

				// After a restart a 4-gem boost finds only the 2 gems left and opens the shop, whose pack is not paid.
				string shop = run.Play(Then(PickMatch, "tap ButtonBuyPrecision", "wait 1", "tap ButtonOk", "wait 1", "show",
					"tap ButtonPack1", "wait 2", "tap ButtonClose", "wait 1", "show"));
				shows = shop.Split("scene main_menu");
				Assert.Contains("Popup/Shop/ButtonPack1", shows[1]);
				Assert.Matches(@"\[Billing\] purchase \S+\.coins_tier1 -> cancelled", shop);
				Assert.Contains("TextGems: \"2\"", shows[2]);
				user = run.Saved("usuari");
				Assert.Equal(2, (int)user["HardCurrency"]);
				Assert.Equal(0, (int)user["Items"][(int)ItemConsumable.EItemConsumable.IC_PRECISION]["Quantity"]);
				NoExceptions(bought + shop);
			}
		}

		[Fact]
		public void ASilverBallThatScoresGrantsTheDrawnPrizeForGoodAndWithNoBallNorGemsNoShotIsTaken() {
			using (GameRun run = new GameRun()) {
				run.Play(FirstLaunch);
				JToken user = run.Saved("usuari");
				user["tutorialState"] = (int)Tutorial.ETutorialState.T_FINISHED;
				user["BadRouletteBalls"] = 1;
				run.Save("usuari", user);
				string[] wheel = { "touch 360 640", "wait 3", "tap ButtonMissions", "wait 1", "tap ButtonRoulette", "wait 5" };
				string[] shot = { "tap SilverBall/ButtonWheel", "wait 1", "swipe 360 300 360 620", "wait 6", "show" };

				// The daily missions' tutorial, the first time their screen shows, gives its shot for free.
				string free = run.Play(Then(Then(wheel, "tap ButtonCoachOk"), shot));
				Assert.Contains("[Tracker] Ruleta silver / Win-", free);
				Assert.Contains("UIRuleta/Header/TextSilverBalls: \"1\"", free);

				// After a restart the prize is kept; the saved ball is spent on a shot; then, with no ball
				// and no gems, the wheel offers the shop and shoots nothing.
				int coins = (int)run.Saved("usuari")["SoftCurrency"];
				string spent = run.Play(Then(Then(wheel, shot), "tap SilverBall/ButtonWheel", "wait 1", "show"));
				string[] shows = spent.Split("scene scene_loteria");
				Assert.Contains("UIRuleta/Header/TextSilverBalls: \"0\"", shows[1]);
				Assert.Single(System.Text.RegularExpressions.Regex.Matches(spent, @"\[Tracker\] Ruleta silver / Win-"));
				Assert.Contains("Popup/Shop/ButtonPack1", shows[2]);
				user = run.Saved("usuari");
				Assert.Equal(0, (int)user["BadRouletteBalls"]);
				Assert.True((int)user["SoftCurrency"] >= coins);
				NoExceptions(free + spent);
			}
		}

		[Fact]
		public void NoCoinsShortCostNoGems() {
			Assert.Equal(0, StoreValues.SoftToHardConversion(0));
		}
	}
}
