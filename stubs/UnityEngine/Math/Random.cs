// Stand-in for UnityEngine.Random (Unity engine): reproducible random numbers from one fixed-seed generator.
namespace UnityEngine {

	public static class Random {
		const int DefaultSeed = 12345;
		static int currentSeed = DefaultSeed;
		static System.Random rng = new System.Random(DefaultSeed);

		public static int seed { get { return currentSeed; } set { currentSeed = value; rng = new System.Random(value); } }

		public static float value { get { return rng.Next(0, 16777217) / 16777216f; } }

		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static int Range(int min, int max) {
			if (min < max) return (int)rng.NextInt64(min, max);
			if (min > max) return (int)(min - rng.NextInt64(0, (long)min - max));
			return min;
		}

		public static Vector2 insideUnitCircle {
			get { float a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(value); return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r); }
		}
		public static Vector3 onUnitSphere {
			get {
				float z = Range(-1f, 1f), a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(1f - z * z);
				return new Vector3(Mathf.Cos(a) * r, Mathf.Sin(a) * r, z);
			}
		}
		public static Vector3 insideUnitSphere { get { return onUnitSphere * (float)System.Math.Cbrt(value); } }
	}
}
