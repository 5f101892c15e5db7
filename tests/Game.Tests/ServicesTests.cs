using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests {
	// Jobs 25-28: Facebook, options, cloud sync and interstitial ads, from the menu and the match results screen.
	public class ServicesTests {
		static string[] Start(params string[] more) {
			return Then(FirstLaunch, more);
		}

		[Fact]
		public void AfterAFacebookLoginFromTheOptionsTheFriendsAreListed() {
			using (GameRun run = new GameRun()) {
				string output = run.Play(Start("tap ButtonOptions", "wait 1", "tap ButtonFacebook", "wait 3", "tap ButtonBack", "wait 1",
					"tap ButtonMultiplayer", "wait 2", "tap ButtonForFun", "wait 1", "show"));
				Assert.Contains("[FB] Login", output);
				// The friends who play, as the server knows them; Robin does not play.
				Assert.Contains("Friends/Content/Entry(Clone)/Name: \"Alex\"", output);
				Assert.Contains("Friends/Content/Entry(Clone)/Name: \"Jordan\"", output);
				Assert.DoesNotContain("Robin", output);
				OpenPrefs(run.DataDir);
				Assert.Contains("100000000000003", PlayerPrefsEncrypted.GetString("userFriends", ""));
				NoExceptions(output);
			}
		}

		[Fact]
		public void SettingsAreKeptAfterARestartAndAGoodPromoCodePaysOnce() {
			using (GameRun run = new GameRun()) {
				string first = run.Play(Start("tap ButtonOptions", "wait 1", "tap ToggleSound", "tap ToggleQuality", "tap ToggleHand",
					"type InputPromoCode SWIPE500", "tap ButtonPromoCode", "wait 2", "show",
					"type InputPromoCode SWIPE500", "tap ButtonPromoCode", "wait 2", "show", "tap ButtonOk", "wait 1",
					"type InputPromoCode NOSUCHCODE", "tap ButtonPromoCode", "wait 2", "show"));
				string[] shows = first.Split("scene main_menu");
				Assert.Contains("TextCoins: \"1,100\"", shows[1]);
				Assert.DoesNotContain("Invalid code", shows[1]);
				Assert.Contains("TextCoins: \"1,100\"", shows[2]);
				Assert.Contains("Invalid code", shows[2]);
				Assert.Contains("Invalid code", shows[3]);

				string second = run.Play("touch 360 640", "wait 3", "tap ButtonOptions", "wait 1", "tap ButtonSupport", "wait 1", "show",
					"tap LinkClose", "wait 1", "show");
				shows = second.Split("scene main_menu");
				Assert.Contains("ToggleSound: off", shows[1]);
				Assert.Contains("TextQuality: \"Low quality\"", shows[1]);
				Assert.Contains("TextHand: \"Left-handed\"", shows[1]);
				Assert.Contains("TextCoins: \"1,100\"", shows[1]);
				Assert.Contains("WebView: \"http://corp.gamestudio.example/support.php?", shows[1]);
				Assert.DoesNotContain("WebView", shows[2]);
				NoExceptions(first + second);
			}
		}

		[Fact]
		public void ANewerCloudSaveOnTheServerReplacesTheLocalUser() {
			using (GameRun run = new GameRun()) {
				// The first device: a Facebook login, then a promo code whose coins upload the user.
				run.Play(Start("tap ButtonOptions", "wait 1", "tap ButtonFacebook", "wait 3",
					"type InputPromoCode SWIPE500", "tap ButtonPromoCode", "wait 2"));
				JToken cloud = run.Saved("usuari");

				// A new device: another user, then the same Facebook login.
				Directory.Delete(run.DataDir, true);
				Directory.CreateDirectory(run.DataDir);
				string output = run.Play(Start("tap ButtonOptions", "wait 1", "tap ButtonFacebook", "wait 3", "show", "tap ButtonOk", "wait 2", "show"));
				string[] shows = output.Split("scene main_menu");
				Assert.Contains("Saved game found", shows[1]);
				Assert.Contains("TextCoins: \"600\"", shows[1]);
				Assert.Contains("TextCoins: \"1,100\"", shows[2]);
				JToken user = run.Saved("usuari");
				Assert.Equal((string)cloud["saveName"], (string)user["saveName"]);
				Assert.Equal((string)cloud["userTeam"]["players"][0]["name"], (string)user["userTeam"]["players"][0]["name"]);
				NoExceptions(output);
			}
		}

		[Fact]
		public void AFacebookLoginOnTheResultsListsTheFriendsRankingAndASharedResultPays50CoinsOnce() {
			using (GameRun run = new GameRun()) {
				// The first mission of the road won, then Continue on its results: the friends ranking and the share buttons.
				string output = run.Play(Start(Then(Then(new[] { "tap ButtonPlay", "wait 2", "tap Level1", "wait 2" }, TwoBaskets()),
					"tap ButtonContinue", "wait 2", "tap ButtonConnectFacebook", "wait 3", "show",
					"tap ButtonShareFacebook", "wait 1", "tap ButtonShareFacebook", "wait 1", "tap ButtonContinue", "wait 5", "show")));
				string[] shows = output.Split("scene ");
				// The friends' scores on the server's ranking of this mission, not the stranger's.
				Assert.Contains("Social/Friend1/TextName: \"Alex\"", shows[1]);
				Assert.Contains("Social/Friend2/TextName: \"Jordan\"", shows[1]);
				Assert.DoesNotContain("Kim", output);
				Assert.DoesNotContain("ButtonConnectFacebook", shows[1]);
				Assert.Equal(2, output.Split("[FB] Feed").Length - 1);
				// 600 of the start, 300 of the gold medal and 50 of the first share.
				Assert.Contains("UI/Header/TextCoins: \"950\"", shows[2]);
				Assert.Equal(950, (int)run.Saved("usuari")["SoftCurrency"]);
				NoExceptions(output);
			}
		}

		[Fact]
		public void AnInterstitialShowsAtNavigationWhenARuleAllowsItAndNotWhenNoneDoes() {
			using (GameRun run = new GameRun()) {
				// Three navigations (the draft's loading, its way back, the draft again): the bundled
				// rule shows every third.
				string[] navigate = { "tap ButtonTeam", "wait 1", "tap ButtonDraft", "wait 2", "tap ButtonBack", "wait 1", "tap ButtonDraft", "wait 2" };
				string first = run.Play(Start(navigate));
				Assert.Contains("[Ads] interstitial interstitial_navigation shown", first);

				// Rules cached from the server that name no navigation key point.
				OpenPrefs(run.DataDir);
				PlayerPrefs.SetString("interstitial_config", "1,Any,PostGame,,,,,,,Y,admob,interstitial_postgame,N");
				PlayerPrefs.Save();
				string second = run.Play(Then(Then(new[] { "touch 360 640", "wait 3" }, navigate), "show"));
				Assert.Contains("Draft/PossibleBuys", second);
				Assert.DoesNotContain("shown", second);
				NoExceptions(first + second);
			}
		}

		[Fact]
		public void AFacebookLoginWhosePostToTheServerFailedIsSentAgainAtTheNextLaunch() {
			// The first launch and its Facebook login with the server down.
			GameRun offline = new GameRun();
			offline.Dispose();
			offline.Play(Start("tap ButtonOptions", "wait 1", "tap ButtonFacebook", "wait 3"));
			using (GameRun run = new GameRun()) {
				foreach (string file in Directory.GetFiles(offline.DataDir, "*", SearchOption.AllDirectories)) {
					string copy = Path.Combine(run.DataDir, Path.GetRelativePath(offline.DataDir, file));
					Directory.CreateDirectory(Path.GetDirectoryName(copy));
					File.Copy(file, copy);
				}
				// The next launch, with the server up: the restored login reaches it and brings the friends.
				string output = run.Play("touch 360 640", "wait 3", "tap ButtonMultiplayer", "wait 1", "tap ButtonForFun", "wait 1", "show");
				Assert.Contains("Friends/Content/Entry(Clone)/Name: \"Alex\"", output);
				NoExceptions(output);
			}
		}

		[Fact]
		public void AnAchievementOfThePlayerGivenDirectlyOnItsEntryIsMarkedAchieved() {
			OpenPrefs(TestSetup.TempDir("save"));
			new GameObject("Social").AddComponent<FacebookCore>();
			FacebookCore core = FacebookCore.GetInstance();
			core.achievements["200000000000001"] = new FBlogro("200000000000001", "First basket", "", "", "", "10");
			Assert.True(FacebookParser.ParseMYAchievements("{\"data\":[{\"id\":\"300000000000001\",\"achievement\":{\"id\":\"200000000000001\"},"
				+ "\"likes\":{\"count\":0},\"comments\":{\"count\":0}}]}"));
			Assert.True(core.achievements["200000000000001"].achieved);
		}
	}
}
