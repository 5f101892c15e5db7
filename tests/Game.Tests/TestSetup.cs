using System;
using System.IO;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests {
	/// <summary>Points the saved data at a fresh temporary folder.</summary>
	static class TestSetup {
		public static string TempDir(string kind) {
			string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + kind + "-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		public static string NewDataDir() {
			string dir = TempDir("save");
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
			UnityEngine.PlayerPrefs.Reload();
			return dir;
		}
	}
}
