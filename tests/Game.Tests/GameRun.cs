using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Game.Tests {
	/// <summary>
	/// Runs the program as a user starts it: the game-server stand-in on a free port, then the game reading
	/// typed commands; each run gets its own save folder unless it shares one with an earlier run.
	/// </summary>
	sealed class GameRun : IDisposable {
		static readonly string Root = FindRoot();
		readonly Process server;
		public readonly string DataDir = TestSetup.TempDir("save");
		public readonly string ServerUrl;

		/// <summary>The first launch's way to the menu: the coach's welcome closed, the first player kept as offered.</summary>
		public static readonly string[] FirstLaunch = { "wait 5", "tap ButtonCoachOk", "tap ButtonContinue", "wait 3" };

		public static string[] Then(string[] first, params string[] more) {
			string[] all = new string[first.Length + more.Length];
			first.CopyTo(all, 0);
			more.CopyTo(all, first.Length);
			return all;
		}

		/// <summary>What the game printed, cut at each show: [1] is the first show's scene and lines.</summary>
		public static string[] Shows(string output) {
			return output.Split(new[] { "scene " }, StringSplitOptions.None);
		}

		public static void NoExceptions(string output) {
			Xunit.Assert.DoesNotMatch(@"(?m)^\w+Exception: ", output);
		}

		/// <summary>From player select, the two baskets that win the first arcade match: Play, the loading, the intro skipped with
		/// a tap, the goal countdown, the right length from the start spot (4.5 m from the basket), a longer one from where the
		/// player runs next (another match's next spot may need another end), and the clock ends the match.</summary>
		public static string[] TwoBaskets(int secondSwipeEnd = 718) {
			return new[] { "tap ButtonPlay", "wait 2", "touch 360 640", "wait 4", "swipe 360 300 360 620", "wait 4",
				"swipe 360 300 360 " + secondSwipeEnd, "wait 40" };
		}

		/// <summary>The server's clock runs at serverTime (Unix seconds) when given, else at the real time.</summary>
		public GameRun(long serverTime = 0) {
			string data = TestSetup.TempDir("server");
			int tries = 0;
			// The server prints its first line once it listens; it exits without one when another process took the port
			// since FreePort, and is started again on another (five tries). Its request log is then read on, so that it never waits on a full pipe.
			do {
				int port = FreePort();
				ServerUrl = "http://127.0.0.1:" + port + "/";
				ProcessStartInfo si = Dotnet(Path.Combine(Root, "stubs", "GameServer", "bin", "Debug", "net10.0", "GameServer.dll"), port.ToString());
				si.Environment["GAME_SERVER_DATA"] = data;
				if (serverTime > 0) si.Environment["GAME_SERVER_TIME"] = serverTime.ToString();
				server = Process.Start(si);
			} while (server.StandardOutput.ReadLine() == null && ++tries < 5);
			server.StandardOutput.ReadToEndAsync();
		}

		/// <summary>Starts the game, types the commands (quit is added) and gives back all it printed.</summary>
		public string Play(params string[] commands) {
			ProcessStartInfo si = Dotnet(Path.Combine(Root, "bin", "Debug", "net10.0", "Game.dll"));
			si.RedirectStandardInput = true;
			si.Environment["GAME_DATA_DIR"] = DataDir;
			si.Environment["GAME_SERVER_URL"] = ServerUrl;
			using (Process game = Process.Start(si)) {
				string output = null;
				Thread reader = new Thread(() => output = game.StandardOutput.ReadToEnd());
				reader.Start();
				foreach (string c in commands) game.StandardInput.WriteLine(c);
				game.StandardInput.WriteLine("quit");
				game.StandardInput.Close();
				if (!game.WaitForExit(300000)) game.Kill();
				reader.Join();
				return output;
			}
		}

		/// <summary>A value the game saved (PlayerPrefsEncrypted), read from this run's save folder; null when absent.</summary>
		public JToken Saved(string key) {
			OpenPrefs(DataDir);
			string json = PlayerPrefsEncrypted.GetString(key, "");
			return json == "" ? null : JToken.Parse(json);
		}

		/// <summary>Changes a saved value before the next launch, as the game would have saved it.</summary>
		public void Save(string key, JToken value) {
			OpenPrefs(DataDir);
			PlayerPrefsEncrypted.SetString(key, value.ToString(Formatting.None));
			PlayerPrefs.Save();
		}

		/// <summary>Saved progress of a user who finished the tutorial and won the first missions of the road with gold.</summary>
		public void Progress(int missionsWon) {
			JObject user = (JObject)Saved("usuari");
			user["tutorialState"] = (int)Tutorial.ETutorialState.T_FINISHED;
			Save("usuari", user);
			JArray arcade = (JArray)Saved("arcade");
			int n = 0;
			foreach (JToken campaign in arcade)
				foreach (JToken match in campaign["Matches"])
					if (n++ < missionsWon) match["MatchData"]["Result"] = new JObject { ["Res1"] = 1, ["Res2"] = 0, ["result"] = (int)MatchResult.TypeResult.Gold };
			Save("arcade", arcade);
		}

		/// <summary>A friend's phone: the same save with the friend's Facebook profile and no Facebook session of the user's.</summary>
		public void PhoneOf(string fid, string name) {
			File.Delete(Path.Combine(DataDir, "facebook_session"));
			JToken user = Saved("usuari");
			user["Perfil"]["FacebookID"] = fid;
			user["Perfil"]["NamePlayer"] = name;
			Save("usuari", user);
		}

		/// <summary>Points this process's PlayerPrefs at a save folder (a run's, or a fresh one), to read or write them as the game does.</summary>
		public static string OpenPrefs(string dir) {
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
			PlayerPrefs.Reload();
			return dir;
		}

		static ProcessStartInfo Dotnet(string dll, string args = "") {
			ProcessStartInfo si = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + args);
			si.UseShellExecute = false;
			si.RedirectStandardOutput = true;
			si.WorkingDirectory = Path.GetDirectoryName(dll);
			return si;
		}

		static string FindRoot() {
			string dir = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "Game.csproj"))) dir = Path.GetDirectoryName(dir);
			return dir;
		}

		static int FreePort() {
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		public void Dispose() {
			if (!server.HasExited) server.Kill();
			server.Dispose();
		}
	}
}
