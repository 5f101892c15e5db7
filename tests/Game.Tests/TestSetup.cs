using System;
using System.IO;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests {
	/// <summary>Fresh temporary folders.</summary>
	static class TestSetup {
		public static string TempDir(string kind) {
			string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + kind + "-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}
	}
}
