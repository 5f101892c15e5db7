using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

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

		public GameRun() {
			int port = FreePort();
			ServerUrl = "http://127.0.0.1:" + port + "/";
			ProcessStartInfo si = Dotnet(Path.Combine(Root, "stubs", "GameServer", "bin", "Debug", "net10.0", "GameServer.dll"), port.ToString());
			si.Environment["GAME_SERVER_DATA"] = TestSetup.TempDir("server");
			server = Process.Start(si);
			for (int i = 0; i < 100 && !Listening(port); i++) Thread.Sleep(100);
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
				if (!game.WaitForExit(120000)) game.Kill();
				reader.Join();
				return output;
			}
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

		static bool Listening(int port) {
			try {
				using (TcpClient c = new TcpClient()) { c.Connect(IPAddress.Loopback, port); return true; }
			} catch (SocketException) {
				return false;
			}
		}

		public void Dispose() {
			if (!server.HasExited) server.Kill();
			server.Dispose();
		}
	}
}
