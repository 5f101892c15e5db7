// Stand-in for Unity's Mecanim Animator and its controller (Unity engine): parameters, and the states of a placeholder controller that triggers, parameters and Play enter.
using System;
using System.Collections.Generic;
using HeadlessUnity;

namespace UnityEngine {

	/// <summary>
	/// A placeholder controller that scene builders describe: states (name, tag, length in seconds, loop, the state that follows
	/// when a non-looping one ends), transitions on parameter conditions from a state or from any state (from = null), and
	/// animation events (time in seconds, method sent with SendMessage, argument). The first state added is the entry state.
	/// Several Animators may share one controller; the runtime state lives in each Animator.
	/// </summary>
	public class RuntimeAnimatorController : Object {
		public enum Condition { Trigger, True, False, Greater, Less, Equals, NotEqual }

		internal class StateDef {
			public string name, tag = string.Empty, next;
			public float length;
			public bool loop;
			public int hash;
			public readonly List<AnimEvent> events = new List<AnimEvent>();
			public readonly List<KeyValuePair<string, bool>> actives = new List<KeyValuePair<string, bool>>();
		}
		internal class AnimEvent { public float time; public string method; public object argument; }
		internal class Cond { public string parameter; public Condition mode; public float threshold; }
		internal class TransitionDef { public string from, to; public readonly List<Cond> conditions = new List<Cond>(); }

		internal readonly List<StateDef> states = new List<StateDef>();
		internal readonly List<TransitionDef> transitions = new List<TransitionDef>();
		internal string entry;
		public RuntimeAnimatorController(string name) { this.name = name; }

		/// <summary>Adds a state; next is entered when a non-looping state reaches its end (normalizedTime 1).</summary>
		public RuntimeAnimatorController State(string name, float length = 1f, bool loop = false, string tag = null, string next = null) {
			states.Add(new StateDef { name = name, length = length, loop = loop, tag = tag ?? string.Empty, next = next, hash = Animator.StringToHash(name) });
			if (entry == null) entry = name;
			return this;
		}

		/// <summary>An animation event of a state: at that time in seconds the method is sent to the Animator's GameObject.</summary>
		public RuntimeAnimatorController Event(string state, float time, string method, object argument = null) {
			Find(state).events.Add(new AnimEvent { time = time, method = method, argument = argument });
			return this;
		}

		/// <summary>A curve of the state's clip on a GameObject's active flag: entering the state sets the object at that path under
		/// the Animator ("" for the Animator's own) active or inactive.</summary>
		public RuntimeAnimatorController Active(string state, string path, bool active) {
			Find(state).actives.Add(new KeyValuePair<string, bool>(path, active));
			return this;
		}

		/// <summary>A transition from a state (null: from any state) to another when the parameter meets the condition.</summary>
		public RuntimeAnimatorController Transition(string from, string to, string parameter, Condition mode = Condition.Trigger, float threshold = 0f) {
			TransitionDef t = new TransitionDef { from = from, to = to };
			t.conditions.Add(new Cond { parameter = parameter, mode = mode, threshold = threshold });
			transitions.Add(t);
			return this;
		}

		/// <summary>Shorthand for a transition on a trigger, from any state unless from is given.</summary>
		public RuntimeAnimatorController Trigger(string trigger, string to, string from = null) { return Transition(from, to, trigger); }

		/// <summary>One more condition on the transition added last (all must hold).</summary>
		public RuntimeAnimatorController And(string parameter, Condition mode, float threshold = 0f) {
			transitions[transitions.Count - 1].conditions.Add(new Cond { parameter = parameter, mode = mode, threshold = threshold });
			return this;
		}

		internal StateDef Find(string name) {
			if (name == null) return null;
			foreach (StateDef s in states) if (s.name == name || "Base Layer." + s.name == name) return s;
			return null;
		}
		internal StateDef Find(int hash) {
			foreach (StateDef s in states) if (s.hash == hash || Animator.StringToHash("Base Layer." + s.name) == hash) return s;
			return null;
		}
	}

	public struct AnimatorStateInfo {
		internal RuntimeAnimatorController.StateDef state;
		internal float time;

		public bool IsName(string name) { return state != null && (state.name == name || "Base Layer." + state.name == name); }
		public bool IsTag(string tag) { return state != null && state.tag == tag; }
		/// <summary>Time in the state over its length; goes on past 1 (a looping state counts its loops in the integer part).</summary>
		public float normalizedTime { get { return state == null ? 0f : state.length > 0f ? time / state.length : 1f; } }
		public int nameHash { get { return state == null ? 0 : state.hash; } }
	}

	public struct AnimatorTransitionInfo {
		public float normalizedTime { get { return 0f; } }
	}

	/// <summary>
	/// Keeps bool, int, float and trigger parameters. With a controller, each frame after Update: a pending Play is applied, else
	/// the first transition whose conditions hold is taken (any-state ones first; a trigger is used up); then the state's time
	/// advances by Time.deltaTime x speed, its events are sent, and a finished non-looping state goes on to its next state.
	/// Transitions take no time, so IsInTransition is always false.
	/// </summary>
	public class Animator : Behaviour, IFrameUpdate {
		[Serializable]
		internal class Param {
			public string name;
			public float value;
		}

		RuntimeAnimatorController controller;
		readonly List<Param> parameters = new List<Param>();
		RuntimeAnimatorController.StateDef current;
		float time;
		bool entered;
		bool hasPending;
		RuntimeAnimatorController.StateDef pending;
		float pendingTime;

		public float speed { get; set; } = 1f;

		public RuntimeAnimatorController runtimeAnimatorController {
			get { return controller; }
			set {
				controller = value;
				current = null;
				hasPending = false;
				if (controller != null) Enter(controller.Find(controller.entry), 0f);
			}
		}

		Param Get(string name, bool create) {
			foreach (Param p in parameters) if (p.name == name) return p;
			if (!create) return null;
			Param n = new Param { name = name };
			parameters.Add(n);
			return n;
		}
		float Value(string name) { Param p = Get(name, false); return p == null ? 0f : p.value; }

		public void SetTrigger(string name) { Get(name, true).value = 1f; }
		public void ResetTrigger(string name) { Param p = Get(name, false); if (p != null) p.value = 0f; }
		public void SetBool(string name, bool value) { Get(name, true).value = value ? 1f : 0f; }
		public void SetInteger(string name, int value) { Get(name, true).value = value; }
		public int GetInteger(string name) { return (int)Value(name); }
		public void SetFloat(string name, float value) { Get(name, true).value = value; }
		public float GetFloat(string name) { return Value(name); }

		public static int StringToHash(string name) { return (int)Crc32.Compute(System.Text.Encoding.UTF8.GetBytes(name ?? string.Empty)); }

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime) { Goto(controller == null ? null : controller.Find(stateName), stateName, normalizedTime); }
		public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer, float normalizedTime) { Goto(controller == null ? null : controller.Find(stateNameHash), stateNameHash.ToString(), normalizedTime); }

		/// <summary>Play takes effect at the Animator's next update; without a given time a state already playing goes on.</summary>
		void Goto(RuntimeAnimatorController.StateDef s, string asked, float normalizedTime) {
			if (controller == null) return;
			if (s == null) { Debug.LogWarning("Animator.GotoState: State could not be found (" + asked + ") in " + name); return; }
			if (float.IsNegativeInfinity(normalizedTime)) {
				RuntimeAnimatorController.StateDef now = hasPending ? pending : current;
				if (now == s) return;
				normalizedTime = 0f;
			}
			hasPending = true;
			pending = s;
			pendingTime = normalizedTime * s.length;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = current, time = time }; }
		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) { return new AnimatorTransitionInfo(); }
		public bool IsInTransition(int layerIndex) { return false; }

		void Enter(RuntimeAnimatorController.StateDef s, float at) {
			if (s == null) return;
			current = s;
			time = at;
			entered = true;
		}

		public void FrameUpdate() {
			if (controller == null) return;
			if (current == null) Enter(controller.Find(controller.entry), 0f);
			if (current == null) return;
			if (hasPending) {
				hasPending = false;
				Enter(pending, pendingTime);
			} else TakeTransition();
			float dt = Time.deltaTime * speed;
			for (int guard = 0; guard < 8 && current != null; guard++) {
				RuntimeAnimatorController.StateDef s = current;
				float from = time;
				time += dt;
				dt = 0f;
				if (entered) SetActives(s);
				SendEvents(s, from, time, entered);
				entered = false;
				if (current != s || s.loop || s.next == null || time < s.length) break;
				dt = time - s.length;
				RuntimeAnimatorController.StateDef next = controller.Find(s.next);
				if (next == null) break;
				Enter(next, 0f);
			}
		}

		void TakeTransition() {
			for (int pass = 0; pass < 2; pass++)
				foreach (RuntimeAnimatorController.TransitionDef t in controller.transitions) {
					bool anyState = pass == 0;
					if ((t.from == null) != anyState || (!anyState && controller.Find(t.from) != current)) continue;
					if (!Holds(t)) continue;
					RuntimeAnimatorController.StateDef to = controller.Find(t.to);
					if (to == null) continue;
					bool usesTrigger = false;
					foreach (RuntimeAnimatorController.Cond c in t.conditions)
						if (c.mode == RuntimeAnimatorController.Condition.Trigger) { usesTrigger = true; Get(c.parameter, true).value = 0f; }
					// A condition that stays true must not restart the state it already leads to every frame.
					if (anyState && to == current && !usesTrigger) continue;
					Enter(to, 0f);
					return;
				}
		}

		bool Holds(RuntimeAnimatorController.TransitionDef t) {
			foreach (RuntimeAnimatorController.Cond c in t.conditions) {
				float v = Value(c.parameter);
				bool ok;
				switch (c.mode) {
					case RuntimeAnimatorController.Condition.Trigger:
					case RuntimeAnimatorController.Condition.True: ok = v != 0f; break;
					case RuntimeAnimatorController.Condition.False: ok = v == 0f; break;
					case RuntimeAnimatorController.Condition.Greater: ok = v > c.threshold; break;
					case RuntimeAnimatorController.Condition.Less: ok = v < c.threshold; break;
					case RuntimeAnimatorController.Condition.Equals: ok = v == c.threshold; break;
					default: ok = v != c.threshold; break;
				}
				if (!ok) return false;
			}
			return true;
		}

		void SetActives(RuntimeAnimatorController.StateDef s) {
			foreach (KeyValuePair<string, bool> a in s.actives) {
				Transform t = a.Key == string.Empty ? transform : transform.Find(a.Key);
				if (t != null) t.gameObject.SetActive(a.Value);
			}
		}

		/// <summary>Sends the events whose time falls in (from, to], or [from, to] just after entering; a looping state repeats them every cycle.</summary>
		void SendEvents(RuntimeAnimatorController.StateDef s, float from, float to, bool inclusive) {
			foreach (RuntimeAnimatorController.AnimEvent e in s.events.ToArray()) {
				int k = 0;
				if (s.loop && s.length > 0f && from > e.time) k = (int)Math.Floor((from - e.time) / s.length);
				for (; k < 1000; k++) {
					float at = e.time + k * s.length;
					if (at > to) break;
					if (at > from || (inclusive && at == from)) Host.Send(gameObject, e.method, e.argument);
					if (!s.loop || s.length <= 0f) break;
				}
			}
		}
	}
}

namespace HeadlessUnity {

	/// <summary>CRC-32 (as in zlib and PNG), which is also what Animator.StringToHash gives.</summary>
	internal static class Crc32 {
		static readonly uint[] table = Build();
		static uint[] Build() {
			uint[] t = new uint[256];
			for (uint n = 0; n < 256; n++) {
				uint c = n;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
				t[n] = c;
			}
			return t;
		}
		public static uint Compute(byte[] data) { return Update(0xFFFFFFFFu, data, 0, data.Length) ^ 0xFFFFFFFFu; }
		public static uint Update(uint crc, byte[] data, int offset, int count) {
			for (int i = offset; i < offset + count; i++) crc = table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
			return crc;
		}
	}
}
