/*
 * Checks the local save layer in-process. Values set through PlayerPrefsEncrypted must read back
 * after a save and reload, appear nowhere in plain text in the prefs file, and get a new cipher
 * when rewritten. Keys' serialized form must restore plain PlayerPrefs. Each test first points the
 * prefs at a TestSetup.TempDir directory through GameRun.OpenPrefs.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	// Job 4: local save.
	public class SaveTests {
		[Fact]
		public void EncryptedPrefsReadBackAfterRestartAndAreNotPlainText() {
			string dir = GameRun.OpenPrefs(TestSetup.TempDir("save"));
			PlayerPrefsEncrypted.SetString("player name", "Ramona");
			PlayerPrefsEncrypted.SetInt("coins", 4321);
			PlayerPrefsEncrypted.SetBool("sound", true);
			// Saving and then reloading makes the reads below come back from the written file, as
			// after a restart.
			PlayerPrefs.Save();
			PlayerPrefs.Reload();

			Assert.Equal("Ramona", PlayerPrefsEncrypted.GetString("player name", ""));
			Assert.Equal(4321, PlayerPrefsEncrypted.GetInt("coins", 0));
			Assert.True(PlayerPrefsEncrypted.GetBool("sound", false));
			// A key that was never written returns the given default.
			Assert.False(PlayerPrefsEncrypted.GetBool("never saved", false));

			string file = File.ReadAllText(Path.Combine(dir, "playerprefs.json"));
			foreach (string plain in new[] { "player name", "Ramona", "coins", "4321", "sound" })
				Assert.DoesNotContain(plain, file);
		}

		[Fact]
		public void SavingTheSameBoolTwiceStoresDifferentCiphers() {
			GameRun.OpenPrefs(TestSetup.TempDir("save"));
			PlayerPrefsEncrypted.SetBool("music", false);
			// The stored key name must come out the same for both writes, so this one key finds
			// them both; only the value's cipher is expected to change.
			string key = EncDec.Encrypt("music", "ENCRYPTION_KEY_PLACEHOLDER");
			string first = PlayerPrefs.GetString(key);
			PlayerPrefsEncrypted.SetBool("music", false);
			Assert.NotEqual(first, PlayerPrefs.GetString(key));
			Assert.False(PlayerPrefsEncrypted.GetBool("music", true));
		}

		[Fact]
		public void SerializedPrefsAreRestoredByParsePrefs() {
			GameRun.OpenPrefs(TestSetup.TempDir("save"));
			Keys.SetInt("best", 77);
			Keys.SetFloat("volume", 0.5f);
			Keys.SetString("nick", "Ann");
			string serial = Keys.SerializePrefs();

			// Deleting everything first means each value below can only come from the serialized
			// string.
			PlayerPrefs.DeleteAll();
			Keys.ParsePrefs(serial, false);

			Assert.Equal(77, PlayerPrefs.GetInt("best"));
			Assert.Equal(0.5f, PlayerPrefs.GetFloat("volume"));
			Assert.Equal("Ann", PlayerPrefs.GetString("nick"));
		}
	}
}
