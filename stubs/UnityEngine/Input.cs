// Stand-in for UnityEngine.Input (Unity engine): the touch screen, mouse and keys, set frame by frame by the host's typed commands.
using System.Collections.Generic;

namespace UnityEngine {

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input {
		/// <summary>What the device does during one frame: a finger (or the mouse) at a point in a phase, and the keys that go down.</summary>
		public class FrameInput {
			public bool pointer;
			public Vector2 position;
			public TouchPhase phase;
			public readonly List<KeyCode> keysDown = new List<KeyCode>();
		}

		static readonly Queue<FrameInput> script = new Queue<FrameInput>();
		static FrameInput current = new FrameInput();
		static Vector2 lastPosition;
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		/// <summary>Queues one frame of input; frames with nothing queued have no finger and no key.</summary>
		public static void Enqueue(FrameInput frame) { script.Enqueue(frame); }

		internal static void BeginFrame() {
			FrameInput prev = current;
			current = script.Count > 0 ? script.Dequeue() : new FrameInput();
			up.Clear();
			down.Clear();
			foreach (KeyCode k in held) up.Add(k);
			held.Clear();
			foreach (KeyCode k in current.keysDown) { held.Add(k); down.Add(k); up.Remove(k); }
			if (prev.pointer) lastPosition = prev.position;
			if (current.pointer) { held.Add(KeyCode.Mouse0); if (current.phase == TouchPhase.Began) down.Add(KeyCode.Mouse0); up.Remove(KeyCode.Mouse0); }
			if (current.pointer && current.phase == TouchPhase.Ended) { held.Remove(KeyCode.Mouse0); up.Add(KeyCode.Mouse0); }
			if (current.pointer) mousePosition = new Vector3(current.position.x, current.position.y, 0f);
		}
		internal static void EndFrame() { }

		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Buttons 1 and 2 always give false in this stub, unlike Unity, which reports them.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held.Contains(KeyCode.Mouse0); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down.Contains(KeyCode.Mouse0); }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up.Contains(KeyCode.Mouse0); }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		/// <summary>
		/// A key listed in two or more frames in a row reads as down in each of those frames here,
		/// unlike Unity, where GetKeyDown is true only in the first frame the key is held.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static int touchCount { get { return current.pointer ? 1 : 0; } }
		/// <summary>
		/// Any index gives the one touch in this stub, while Unity throws for an index at or past
		/// touchCount.
		/// </summary>
		public static Touch GetTouch(int index) {
			if (!current.pointer) throw new System.ArgumentException("Index out of bounds.");
			return new Touch {
				fingerId = 0, position = current.position, phase = current.phase, tapCount = 1, deltaTime = Time.deltaTime,
				deltaPosition = current.phase == TouchPhase.Began ? Vector2.zero : current.position - lastPosition
			};
		}
	}

	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2
	}
}
