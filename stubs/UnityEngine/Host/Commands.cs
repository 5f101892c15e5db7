// Headless host of the Unity engine stand-in: the typed commands that play the device (touch screen, keys and display).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace HeadlessUnity {

	public static partial class Host {

		/// <summary>Runs typed commands until quit, the game quitting, or the end of the input.</summary>
		public static void RunCommands(TextReader input) {
			string line;
			while (!QuitRequested && (line = input.ReadLine()) != null)
				if (!Execute(line)) break;
			Quit();
		}

		/// <summary>The end of the run, as when the app closes: OnApplicationQuit, and PlayerPrefs written.</summary>
		public static void Quit() {
			foreach (GameObject go in SceneObjects().ToArray()) Send(go, "OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		/// <summary>One typed command; false for quit.</summary>
		public static bool Execute(string line) {
			string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return true;
			try {
				switch (w[0]) {
					case "quit": return false;
					case "wait": Run(F(w[1])); break;
					case "show": Show(); break;
					case "tap": Tap(string.Join(" ", w.Skip(1))); break;
					case "touch": Touch(new Vector2(F(w[1]), F(w[2]))); break;
					case "swipe": Swipe(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4])), w.Length > 5 ? F(w[5]) : 0.2f); break;
					case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
					case "type": TypeText(w[1], line.Trim().Substring(line.Trim().IndexOf(w[1], w[0].Length) + w[1].Length).Trim()); break;
					default: Console.WriteLine("unknown command: " + w[0]); break;
				}
			} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
				Console.WriteLine("bad command: " + line.Trim());
			}
			return true;
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		static IEnumerable<GameObject> Named(string name) {
			return SceneObjects().Where(g => g.activeInHierarchy && (g.name == name || g.transform.Path().EndsWith("/" + name) || g.transform.Path() == name));
		}

		static void Tap(string name) {
			GameObject target = Named(name).LastOrDefault(g => {
				Selectable s = g.GetComponent<Selectable>();
				return (s is Button || s is Toggle) && s.enabled && s.interactable;
			});
			if (target == null) { Console.WriteLine("tap: no active button named " + name); return; }
			AtNextFrame(() => {
				// Whether the button is active and interactable was checked when the command was
				// read, a frame earlier. Unity's Button checks both at the moment of the click
				// itself.
				Button b = target.GetComponent<Button>();
				if (b != null) b.onClick.Invoke();
				else {
					Toggle t = target.GetComponent<Toggle>();
					if (!t.isOn || t.group == null || t.group.allowSwitchOff) t.isOn = !t.isOn;
				}
			});
			Step();
		}

		static void TypeText(string name, string text) {
			GameObject target = Named(name).LastOrDefault(g => g.GetComponent<InputField>() != null);
			if (target == null) { Console.WriteLine("type: no active input field named " + name); return; }
			AtNextFrame(() => {
				InputField f = target.GetComponent<InputField>();
				f.text = text;
				f.onEndEdit.Invoke(f.text);
			});
			Step();
		}

		// A touch or a drag ends with a frame with the finger up, as between two gestures on a device.
		static void Touch(Vector2 p) {
			Input.Enqueue(new Input.FrameInput { pointer = true, position = p, phase = TouchPhase.Began });
			Input.Enqueue(new Input.FrameInput { pointer = true, position = p, phase = TouchPhase.Ended });
			Step();
			Step();
			Step();
		}

		static void Swipe(Vector2 from, Vector2 to, float seconds) {
			int frames = Math.Max(2, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i <= frames; i++) {
				TouchPhase phase = i == 0 ? TouchPhase.Began : i == frames ? TouchPhase.Ended : TouchPhase.Moved;
				Input.Enqueue(new Input.FrameInput { pointer = true, position = Vector2.Lerp(from, to, (float)i / frames), phase = phase });
			}
			for (int i = 0; i <= frames + 1; i++) Step();
		}

		static void Key(KeyCode key) {
			Input.FrameInput frame = new Input.FrameInput();
			frame.keysDown.Add(key);
			Input.Enqueue(frame);
			Step();
			Step();
		}

		/// <summary>The display: the scene name, then every active Text, Button, Toggle and InputField with its path.</summary>
		static void Show() {
			Console.WriteLine("scene " + Application.loadedLevelName);
			foreach (GameObject go in SceneObjects().Where(g => g.activeInHierarchy).ToArray())
				foreach (Component c in go.components) {
					Behaviour b = c as Behaviour;
					if (b == null || !b.enabled) continue;
					string path = go.transform.Path();
					if (c is Text) Console.WriteLine("  Text " + path + ": \"" + (((Text)c).text ?? "").Replace("\n", "\\n") + "\"");
					else if (c is Button) Console.WriteLine("  Button " + path + (((Button)c).interactable ? "" : " (disabled)"));
					else if (c is Toggle) Console.WriteLine("  Toggle " + path + ": " + (((Toggle)c).isOn ? "on" : "off"));
					else if (c is InputField) Console.WriteLine("  InputField " + path + ": \"" + ((InputField)c).text + "\"");
				}
		}
	}
}
