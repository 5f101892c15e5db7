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
			public Listener() { }
		}

		readonly List<Listener> listeners = new List<Listener>();

		internal void Add(Delegate d) {
			Object t = d.Target as Object;
			listeners.Add(t != null ? new Listener { target = t, method = d.Method } : new Listener { call = d });
		}
		internal void Remove(Delegate d) {
			listeners.RemoveAll(l => l.call != null ? l.call.Equals(d) : ReferenceEquals(l.target, d.Target) && l.method == d.Method);
		}

		internal void Raise(params object[] args) {
			foreach (Listener l in listeners.ToArray()) {
				try {
					if (l.call != null) l.call.DynamicInvoke(args); else l.method.Invoke(l.target, args);
				} catch (TargetInvocationException e) {
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase {
		public void AddListener(UnityAction call) { Add(call); }
		public void Invoke() { Raise(); }
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase {
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }
		public void Invoke(T0 arg0) { Raise(arg0); }
	}
}
