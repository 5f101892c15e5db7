// Stand-in for UnityEngine.GameObject (Unity engine): components, activity, lookups by name and messages.
using System;
using System.Collections.Generic;
using System.Linq;
using HeadlessUnity;

namespace UnityEngine {

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keepOnLoad;
		internal bool isAsset;
		Transform tr;
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] types) {
			this.name = name;
			isAsset = Host.BuildingAsset;
			// Every GameObject gets a RectTransform as its Transform here. In Unity, only UI
			// objects have one, and all others get a plain Transform.
			tr = new RectTransform();
			tr.Attach(this);
			components.Add(tr);
			Host.Register(this);
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string can be set as the tag here, whereas Unity throws for a tag that is not
		/// defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy {
			get {
				if (destroyed || !activeSelfFlag) return false;
				Transform p = tr.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value) {
			if (value == activeSelfFlag) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (was != activeInHierarchy) Host.ActivityChanged(this, !was);
		}
		public void SetActiveRecursively(bool value) {
			SetActive(value);
			foreach (Transform c in tr.children.ToArray()) c.gameObject.SetActiveRecursively(value);
		}

		/// <summary>
		/// CompareTag is a plain string comparison here, whereas Unity logs an error when asked
		/// about a tag that is not defined in the project.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			if (typeof(Transform).IsAssignableFrom(type)) return tr;
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in req.types) if (GetComponent(t) == null) AddComponent(t);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			Host.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive) {
			return Walk(includeInactive).SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c));
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Walk(includeInactive).SelectMany(g => g.components).OfType<T>().ToArray(); }

		/// <summary>This object and its descendants, depth first; inactive ones only when asked.</summary>
		internal IEnumerable<GameObject> Walk(bool includeInactive) {
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform c in tr.children.ToArray())
				foreach (GameObject g in c.gameObject.Walk(includeInactive)) yield return g;
		}
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			if (!Host.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) {
			bool path = name.Contains("/");
			foreach (GameObject go in Host.SceneObjects()) {
				if (!go.activeInHierarchy) continue;
				string p = go.transform.Path();
				if (path ? p == name.TrimStart('/') || (!name.StartsWith("/") && p.EndsWith("/" + name)) : go.name == name) return go;
			}
			return null;
		}

		// Unity 4 shortcuts to the first component of each kind.
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}
}
