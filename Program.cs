// The start: registers the game's scenes and prefabs, loads the first scene and runs the typed commands read from standard input.
using System;
using HeadlessUnity;

public static class Program {
	public static void Main(string[] args) {
		Scenes.Register();
		Host.LoadScene(Scenes.First);
		Host.RunCommands(Console.In);
	}
}
