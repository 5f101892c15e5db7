// Stand-in for Unity's runtime statics (Unity engine): Time, Debug, Application, SystemInfo, Screen, QualitySettings.
using System;
using System.IO;
using HeadlessUnity;

namespace UnityEngine {

	/// <summary>Frame clock: every frame is 1/30 s of real time, scaled by timeScale for game time, so runs repeat exactly.</summary>
	public static class Time {
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; private set; }
		internal static float levelLoadTime;
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }

		internal static void BeginFrame(float frame) {
			frameCount++;
			unscaledDeltaTime = frame;
			unscaledTime += frame;
			realtimeSinceStartup += frame;
			deltaTime = frame * timeScale;
			time += deltaTime;
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) {
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
			Console.WriteLine(e.StackTrace);
		}
		/// <summary>
		/// Empty here; in Unity these lines appear only in the editor's Scene view and never in the
		/// game's picture.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, WP8Player, MetroPlayerARM }

	public enum SystemLanguage {
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		/// <summary>
		/// Fixed to Android whatever machine runs this, where Unity reports the platform the player
		/// actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static int loadedLevel { get; internal set; } = -1;
		public static string bundleIdentifier { get { return "com.game.basket"; } }
		/// <summary>
		/// Always a local network here, where Unity reports the device's current connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		/// <summary>"files" in the app's data folder, named by GAME_DATA_DIR (by default "savedata" under the current
		/// folder); as on Android, the prefs are kept beside it in the data folder, not in it.</summary>
		public static string persistentDataPath {
			get {
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "savedata");
				dir = Path.Combine(dir, "files");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static void LoadLevel(string name) { Host.RequestLoad(name); }
		public static void Quit() { Debug.Log("Application.Quit"); Host.QuitRequested = true; }
		/// <summary>
		/// Only logs the address; Unity opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
	}

	/// <summary>
	/// Fixed figures, where Unity reports those of the device it runs on.
	/// </summary>
	public static class SystemInfo {
		public static int systemMemorySize { get { return 2048; } }
		public static int processorCount { get { return 4; } }
		public static string deviceUniqueIdentifier { get { return "headless-device-0001"; } }
	}

	public static class Screen {
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static float dpi { get { return 320f; } }
	}

	public static class QualitySettings {
		public static int currentLevel { get; private set; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { currentLevel = index; }
	}
}
