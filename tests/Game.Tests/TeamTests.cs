using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests {
	// Jobs 20 and 21 from the main menu: player edit, the team, the draft, the legendary draft and the rank up.
	public class TeamTests {
		// A first launch whose user skips the tutorial on the coach's welcome.
		static readonly string[] SkipTutorial = { "wait 5", "tap ButtonSkip", "wait 3" };
		static readonly string[] Team = { "tap ButtonTeam", "wait 1" };
		static readonly string[] LaunchToTeam = Then(new[] { "touch 360 640", "wait 1" }, Team);

		[Fact]
		public void AShirtBoughtAndANewNameAndNumberAreThereAfterARestart() {
			using (GameRun run = new GameRun()) {
				run.Play(SkipTutorial);
				// Shirts are sold from level 2, as if the player had won a match.
				JToken user = run.Saved("usuari");
				user["userTeam"]["players"][0]["level"] = 2;
				run.Save("usuari", user);
				int shirt = (int)user["userTeam"]["players"][0]["avatar"]["shirtNumber"];

				string edit = run.Play(Then(LaunchToTeam, "tap ButtonPlayer1", "wait 1", "tap ButtonShirt", "tap ButtonRight", "show",
					"tap ButtonBuyItem", "wait 1", "tap ButtonEditName", "type InputName Zed", "wait 2", "tap ButtonEditNumber", "type InputNumber 42", "wait 1"));
				Assert.Contains("ButtonBuyItem/Text: \"300\"", edit);

				string after = run.Play(Then(LaunchToTeam, "show", "tap ButtonPlayer1", "wait 1", "show"));
				Assert.Contains("TextCoins: \"300\"", after);
				Assert.Contains("Slot1/TextName: \"Zed\"", after);
				Assert.Contains("InputNumber: \"42\"", after);
				JToken player = run.Saved("usuari")["userTeam"]["players"][0];
				int bought = (int)player["avatar"]["shirtNumber"];
				Assert.NotEqual(shirt, bought);
				Assert.Equal(1, (int)player["clothingPurchases"][bought.ToString()]);
				Assert.Equal("Zed", (string)player["name"]);
				Assert.Equal("42", (string)player["numero"]);
				NoExceptions(edit + after);
			}
		}

		[Fact]
		public void ABronzePlayerBoughtJoinsAsOfferedAndAnUnpaidLegendJoinsNoOne() {
			using (GameRun run = new GameRun()) {
				string output = run.Play(Then(SkipTutorial, Then(Team, "tap ButtonDraft", "wait 1", "show", "tap ButtonBronze", "wait 2", "show",
					"tap ButtonLegendary", "wait 1", "tap ButtonBuyLegendary", "wait 3")));
				string offered = Regex.Match(output, "Bronze/TextName: \"(.+)\"").Groups[1].Value;
				Assert.Contains("Bronze/TextCost: \"600\"", output);
				Assert.Contains("Slot2/TextName: \"" + offered + "\"", output);
				Assert.Contains("TextCoins: \"0\"", output);
				Assert.Contains("diamond_player -> cancelled", output);

				Assert.Contains("TextTeamCount: \"2/5\"", output);
				JToken user = run.Saved("usuari");
				JToken player = user["userTeam"]["players"][1];
				Assert.Equal(offered, (string)player["name"]);
				Assert.Equal((string)player["avatar"]["number"], (string)player["numero"]);
				Assert.Equal(1, (int)player["clothingPurchases"][(string)player["avatar"]["shirtNumber"]]);
				Assert.Equal(0, (int)user["SoftCurrency"]);
				Assert.Equal(JTokenType.Null, user["userTeam"]["players"][2].Type);
				NoExceptions(output);
			}
		}

		[Fact]
		public void APlayerIsDressedInItsOwnMaterialsAndAHairNotInTheItemsShowsTheFirst() {
			// In-process: a player dressed from its cached images, as the team screen dresses its five. The model's
			// materials are the prefab's, shared in Unity by every model of it: they keep no player's images.
			GameRun.OpenPrefs(TestSetup.TempDir("look"));
			Scenes.Register();
			God.itemCollection = ItemCollection.loadFromResources("player_items", null);
			God.avatarController = new AvatarEditController();
			Player p = new Player { avatar = new AvatarEdit(true, false) };
			foreach (string image in new[] { p.avatar.getCacheNameShirt(), p.avatar.getCacheNameSkin() })
				File.WriteAllBytes(Path.Combine(Application.persistentDataPath, image), new Texture2D(2, 2).EncodeToPNG());
			CustomizePlayer custom = new GameObject("Player").AddComponent<CustomizePlayer>();
			custom.Customize(p);
			Assert.NotNull(custom.Model.renderer.materials[0].mainTexture);
			Assert.NotNull(custom.Model.renderer.materials[1].mainTexture);
			Assert.Null(custom.Model.matNormalShirt.mainTexture);
			Assert.Null(custom.Model.matNormalSkin.mainTexture);

			// A hair id this version's items lack (a player from a newer one): the first hair mesh.
			p.avatar.hair = 9999;
			custom.CustomizeHair(p);
			Assert.True(custom.Model.hairs[0].gameObject.activeSelf);
		}

		[Fact]
		public void APaidRankUpRaisesTheRankAndIsSaved() {
			using (GameRun run = new GameRun()) {
				// Pat's first arcade match goes to the server as a ghost (300 coins, 30 gems won); then two promo codes.
				run.Play(Then(Then(FirstLaunch, "tap ButtonMultiplayer", "wait 1", "tap ButtonFacebook", "wait 3", "tap ButtonBack", "wait 1",
					"tap ButtonPlay", "wait 2", "tap Level1", "wait 2"), Then(TwoBaskets(), "tap ButtonContinue", "wait 1", "tap ButtonContinue", "wait 5",
					"tap ButtonOptions", "type InputPromoCode HARD20", "tap ButtonPromoCode", "wait 2", "type InputPromoCode SWIPE500", "tap ButtonPromoCode", "wait 2")));
				// On a friend's phone, a bronze level 10 player just short of the rank up wins a glory match against that ghost.
				run.PhoneOf("100000000000004", "Jordan");
				JToken user = run.Saved("usuari");
				user["userTeam"]["players"][0]["level"] = 10;
				user["userTeam"]["players"][0]["experience"] = 400;
				run.Save("usuari", user);
				string output = run.Play("touch 360 640", "wait 1", "tap ButtonMultiplayer", "wait 2", "tap ButtonForGlory", "wait 1", "tap ButtonPlay",
					"wait 3", "touch 360 640", "wait 4", "swipe 360 300 360 620", "wait 4", "swipe 360 300 360 572", "wait 4", "swipe 360 300 360 746",
					"wait 34", "tap ButtonRankUp", "wait 1", "show", "tap ButtonOk", "wait 1", "show", "tap ButtonOk", "wait 2", "show");
				// 3,000 coins: the 1,500 held and the rest in gems.
				Assert.Contains("BoxRankUp/Cost: \"3,000\"", output);
				Assert.Contains("BoxConversion/CostHard: \"+   44\"", output);
				Assert.Contains("XP/TextLevel: \"11\"", output);
				user = run.Saved("usuari");
				JToken player = user["userTeam"]["players"][0];
				Assert.Equal((int)Player.playerRank.Silver, (int)player["rank"]);
				Assert.Equal(11, (int)player["level"]);
				Assert.Equal(0, (int)user["SoftCurrency"]);
				Assert.Equal(6, (int)user["HardCurrency"]);
				NoExceptions(output);
			}
		}

		[Fact]
		public void TheItemsWrittenWithToTSVLoadBackWithTheirSkills() {
			ItemCollection shipped = ItemCollection.loadFromResources("player_items", null);
			string written = "";
			foreach (ItemClothing[] items in shipped.Closet.Values)
				foreach (ItemClothing item in items) written += item.toTSV();
			string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", "items_written.txt");
			File.WriteAllText(file, written);
			ItemCollection read = ItemCollection.loadFromResources("items_written", null);
			File.Delete(file);
			Assert.Equal(shipped.Closet.Values.Sum(items => items.Length), read.Closet.Values.Sum(items => items.Length));
			// A level-2 shirt that gives 1% of speed.
			Assert.Equal(ItemClothing.Skill.Speed, read.findById(8).skill);
			Assert.Equal(1, read.findById(8).skillIncrement);
		}
	}
}
