// Stand-in for Unity's audio (Unity engine): nothing is heard; sources keep what the code sets and play for their clip's length.
namespace UnityEngine {

	/// <summary>A blank sound (art is not shipped); its length is 0 s unless a builder sets one.</summary>
	public class AudioClip : Object {
		internal AudioClip() { }
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour {
		float startedAt;
		bool playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }

		/// <summary>True from Play until Stop or disabling, or until the clip's length has passed when not looping.</summary>
		public bool isPlaying {
			get {
				if (!playing || clip == null || !isActiveAndEnabled) return false;
				return loop || (Time.time - startedAt) * Mathf.Abs(pitch) < clip.length;
			}
		}

		public void Play() { playing = true; startedAt = Time.time; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		/// <summary>Unity plays the clip on a temporary object; here nothing is heard, so nothing is made (a missing clip is no error).</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public static class AudioListener {
		public static bool pause { get; set; }
		public static float volume { get; set; } = 1f;
	}
}
