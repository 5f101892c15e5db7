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
		public static float fixedTime { get { return time; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float maximumDeltaTime { get; set; } = 1f / 3f;
		public static int frameCount { get; private set; }
		public static int captureFramerate { get; set; }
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

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug {
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) {
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
			Console.WriteLine(e.StackTrace);
		}
		public static void LogException(Exception e, Object context) { LogException(e); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
		public static void Break() { }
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
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return true; } }
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static int loadedLevel { get; internal set; } = -1;
		public static int levelCount { get { return 0; } }
		public static bool isLoadingLevel { get { return false; } }
		public static int targetFrameRate { get; set; } = 30;
		public static bool runInBackground { get; set; }
		public static string version { get { return "1.0"; } }
		public static string unityVersion { get { return "5.0.0f4"; } }
		public static string bundleIdentifier { get { return "com.game.basket"; } }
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
		public static string temporaryCachePath { get { return persistentDataPath; } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		public static void LoadLevel(string name) { Host.RequestLoad(name); }
		public static void LoadLevel(int index) { Host.RequestLoad(Host.SceneName(index)); }
		public static AsyncOperation LoadLevelAsync(string name) { Host.RequestLoad(name); return new AsyncOperation(); }
		public static void Quit() { Debug.Log("Application.Quit"); Host.QuitRequested = true; }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
		public static void ExternalCall(string functionName, params object[] args) { }
		public static void CaptureScreenshot(string filename) { }
	}

	public static class SystemInfo {
		public static int systemMemorySize { get { return 2048; } }
		public static int processorCount { get { return 4; } }
		public static int graphicsMemorySize { get { return 512; } }
		public static string deviceUniqueIdentifier { get { return "headless-device-0001"; } }
		public static string deviceModel { get { return "Headless Device"; } }
		public static string deviceName { get { return "headless"; } }
		public static string operatingSystem { get { return "Android OS 5.0 / API-21"; } }
		public static bool supportsVibration { get { return false; } }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

	public static class Screen {
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static float dpi { get { return 320f; } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static int sleepTimeout { get; set; }
		public static bool fullScreen { get; set; } = true;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
		public static void SetResolution(int width, int height, bool fullscreen) { }
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class QualitySettings {
		public static int currentLevel { get; private set; }
		public static int GetQualityLevel() { return currentLevel; }
		public static void SetQualityLevel(int index) { currentLevel = index; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { currentLevel = index; }
		public static int antiAliasing { get; set; }
		public static int vSyncCount { get; set; }
	}
}
