// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity engine): lifecycle, Invoke and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using HeadlessUnity;

namespace UnityEngine {

	public class Component : Object {
		GameObject owner;

		internal virtual void Attach(GameObject go) { owner = go; }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner == null ? null : owner.transform; } }
		public override string name { get { return owner == null ? base.name : owner.name; } set { if (owner != null) owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public bool CompareTag(string t) { return owner.CompareTag(t); }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }

		// Unity 4 shortcuts to the first component of each kind on the same GameObject.
		public Renderer renderer { get { return owner.renderer; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Collider collider { get { return owner.collider; } }
		public Camera camera { get { return owner.camera; } }
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (value == isEnabled) return;
				isEnabled = value;
				Host.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal readonly List<Host.Routine> routines = new List<Host.Routine>();
		internal readonly List<Host.Invocation> invocations = new List<Host.Invocation>();

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { invocations.Add(new Host.Invocation { method = methodName, at = Time.time + time, repeat = -1f }); Host.Invoking(this); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { invocations.Add(new Host.Invocation { method = methodName, at = Time.time + time, repeat = repeatRate }); Host.Invoking(this); }
		public void CancelInvoke() { invocations.Clear(); }
		public void CancelInvoke(string methodName) { invocations.RemoveAll(i => i.method == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartRoutine(this, routine, null); }
		public void StopAllCoroutines() { routines.ForEach(r => r.stopped = true); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal Host.Routine routine;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator {
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class AsyncOperation : YieldInstruction {
		/// <summary>
		/// isDone starts true, so a coroutine yielding on a new one resumes at its next ordinary
		/// pass; in Unity, isDone stays false until the operation has finished.
		/// </summary>
		public bool isDone { get; internal set; } = true;
	}
}
