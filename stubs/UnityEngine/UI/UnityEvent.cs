// Stand-in for UnityEngine.Events (Unity engine): events that the UI raises and the code listens to.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events {

	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	/// <summary>
	/// A listener that is a method of an engine object is kept as (object, method), like Unity's persistent calls, so that
	/// Instantiate points a copied event at the copied object; other listeners are kept as they are.
	/// </summary>
	[Serializable]
	public abstract class UnityEventBase {
		[Serializable]
		internal sealed class Listener {
			public Object target;
			public MethodInfo method;
			public Delegate call;
			public bool hasArgument;
			public object argument;
			public Listener() { }
		}

		readonly List<Listener> listeners = new List<Listener>();

		internal void Add(Delegate d, bool hasArgument = false, object argument = null) {
			Object t = d.Target as Object;
			Listener l = t != null ? new Listener { target = t, method = d.Method } : new Listener { call = d };
			l.hasArgument = hasArgument;
			l.argument = argument;
			listeners.Add(l);
		}
		internal void Remove(Delegate d) {
			listeners.RemoveAll(l => l.call != null ? l.call.Equals(d) : ReferenceEquals(l.target, d.Target) && l.method == d.Method);
		}
		public void RemoveAllListeners() { listeners.Clear(); }

		internal void Raise(params object[] args) {
			foreach (Listener l in listeners.ToArray()) {
				object[] a = l.hasArgument ? new[] { l.argument } : args;
				try {
					if (l.call != null) l.call.DynamicInvoke(a); else l.method.Invoke(l.target, a);
				} catch (TargetInvocationException e) {
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase {
		public void AddListener(UnityAction call) { Add(call); }
		public void RemoveListener(UnityAction call) { Remove(call); }
		public void Invoke() { Raise(); }
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase {
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }
		public void Invoke(T0 arg0) { Raise(arg0); }
	}
}

namespace HeadlessUnity {

	/// <summary>For scene builders: what the inspector sets on an event, a method called with a fixed argument (a button calling OnStoreClicked(2)).</summary>
	public static class UnityEventTools {
		public static void AddPersistentListener<T>(UnityEngine.Events.UnityEventBase unityEvent, UnityEngine.Events.UnityAction<T> call, T argument) {
			unityEvent.Add(call, true, argument);
		}
	}
}
