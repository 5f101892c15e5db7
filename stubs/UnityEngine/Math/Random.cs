// Stand-in for UnityEngine.Random (Unity engine): reproducible random numbers from one fixed-seed generator.
namespace UnityEngine {

	public static class Random {
		const int DefaultSeed = 12345;
		static System.Random rng = new System.Random(DefaultSeed);

		public static float value { get { return rng.Next(0, 16777217) / 16777216f; } }

		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static int Range(int min, int max) {
			if (min < max) return (int)rng.NextInt64(min, max);
			if (min > max) return (int)(min - rng.NextInt64(0, (long)min - max));
			return min;
		}
	}
}
