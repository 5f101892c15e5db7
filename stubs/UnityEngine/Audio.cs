// Stand-in for Unity's audio (Unity engine): nothing is heard; sources keep what the code sets.
namespace UnityEngine {

	/// <summary>A blank sound (art is not shipped).</summary>
	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }

		public void Play() { }

		/// <summary>Unity plays the clip on a temporary object; here nothing is heard, so nothing is made (a missing clip is no error).</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public static class AudioListener {
		public static bool pause { get; set; }
		public static float volume { get; set; } = 1f;
	}
}
