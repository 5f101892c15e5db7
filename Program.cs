// The start: registers the game's scenes, loads the first scene and runs the typed commands read from standard input.
using System;
using HeadlessUnity;

public static class Program {
	public static void Main(string[] args) {
		Host.RegisterScene("first", () => { });
		Host.LoadScene("first");
		Host.RunCommands(Console.In);
	}
}
