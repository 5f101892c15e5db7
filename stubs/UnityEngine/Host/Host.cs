// Headless host of the Unity engine stand-in: the object registry, the lifecycle calls, the frame loop and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace HeadlessUnity {

	/// <summary>An engine component that advances once a frame, after Update and the coroutines (Animator, ParticleSystem, ...).</summary>
	public interface IFrameUpdate {
		void FrameUpdate();
	}

	public static partial class Host {
		public const float FrameTime = 1f / 30f;

		static readonly List<GameObject> objects = new List<GameObject>();
		// The components of scene objects each part of the frame visits, in creation order: the behaviours
		// not started yet, those with each per-frame message, the ones with coroutines or Invokes, the
		// engine components that advance every frame, and the colliders and bodies of the physics step.
		static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
		static readonly string[] frameMessages = { "FixedUpdate", "Update", "LateUpdate", "OnGUI" };
		static readonly List<MonoBehaviour>[] byMessage = { new List<MonoBehaviour>(), new List<MonoBehaviour>(), new List<MonoBehaviour>(), new List<MonoBehaviour>() };
		static readonly List<MonoBehaviour> withRoutines = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> withInvokes = new List<MonoBehaviour>();
		static readonly List<IFrameUpdate> tickers = new List<IFrameUpdate>();
		internal static readonly List<Component> physical = new List<Component>();
		static bool disposed;
		static readonly List<Component> pending = new List<Component>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<KeyValuePair<Object, float>> destroyLater = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Queue<Action> frameActions = new Queue<Action>();
		static int building;
		static bool buildingAsset;
		static string sceneToLoad;
		static float fixedTime;

		/// <summary>Set when the game calls Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }
		internal static bool BuildingAsset { get { return buildingAsset; } }

		// ---- registration of scenes and prefabs ----

		public static void RegisterScene(string name, Action builder) {
			sceneBuilders[name] = builder;
			if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
		}
		public static void RegisterPrefab(string path, Func<GameObject> builder) { prefabBuilders[path] = builder; }
		internal static int SceneIndex(string name) { return sceneOrder.IndexOf(name); }

		/// <summary>The prefab asset for a Resources path, built once by its registered builder; null when none is registered.</summary>
		internal static GameObject LoadPrefab(string path) {
			GameObject go;
			if (prefabs.TryGetValue(path, out go) && go != null) return go;
			Func<GameObject> builder;
			if (!prefabBuilders.TryGetValue(path, out builder)) return null;
			bool was = buildingAsset;
			buildingAsset = true;
			Build(() => { go = builder(); });
			buildingAsset = was;
			prefabs[path] = go;
			return go;
		}

		/// <summary>Loads a scene now: the objects not kept by DontDestroyOnLoad go, then the scene's builder runs.</summary>
		public static void LoadScene(string name) {
			Action builder;
			if (!sceneBuilders.TryGetValue(name, out builder)) {
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			Time.levelLoadTime = Time.time;
			Application.loadedLevelName = name;
			Application.loadedLevel = SceneIndex(name);
			Build(builder);
			foreach (GameObject go in SceneObjects().ToArray()) Send(go, "OnLevelWasLoaded", Application.loadedLevel);
		}
		internal static void RequestLoad(string name) { sceneToLoad = name; }

		/// <summary>Runs a builder with Awake held back: every component's unset fields are filled first, then Awake and OnEnable run in order.</summary>
		public static void Build(Action builder) {
			building++;
			try {
				builder();
			} finally {
				building--;
			}
			if (building > 0) return;
			List<Component> done = new List<Component>();
			while (pending.Count > 0) {
				Component[] batch = pending.ToArray();
				pending.Clear();
				building++;
				foreach (Component c in batch) Fill(c);
				building--;
				done.AddRange(batch);
			}
			foreach (Component c in done) if (!c.gameObject.isAsset) Wake(c);
		}

		// ---- objects and components ----

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.isAsset); }

		internal static void Track(Component c) {
			if (c.gameObject.isAsset) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				unstarted.Add(mb);
				for (int i = 0; i < frameMessages.Length; i++)
					if (FindMethod(mb.GetType(), frameMessages[i]) != null) byMessage[i].Add(mb);
			}
			if (c is IFrameUpdate) tickers.Add((IFrameUpdate)c);
			if (c is Collider || c is Rigidbody) physical.Add(c);
		}

		internal static void Invoking(MonoBehaviour mb) { if (!withInvokes.Contains(mb)) withInvokes.Add(mb); }

		internal static void ComponentAdded(Component c) {
			Track(c);
			// While a builder or a clone runs, the new component only joins pending and returns
			// without Awake or OnEnable. Unity's AddComponent runs Awake, and OnEnable when
			// enabled, before it returns on an active object.
			if (building > 0) { pending.Add(c); return; }
			Fill(c);
			if (!c.gameObject.isAsset) Wake(c);
		}

		static void Wake(Component c) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || c.destroyed || !c.gameObject.activeInHierarchy) return;
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		internal static void ActivityChanged(GameObject go, bool nowActive) {
			foreach (GameObject g in go.Walk(true).ToArray()) {
				if (g != go && !g.activeSelf) continue;
				foreach (Component c in g.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || g.isAsset) continue;
					if (nowActive) Wake(mb);
					else {
						if (mb.enabled && mb.awoken) Call(mb, "OnDisable");
						mb.StopAllCoroutines();
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b) {
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb.gameObject == null || !mb.gameObject.activeInHierarchy || mb.gameObject.isAsset) return;
			if (mb.enabled) Wake(mb);
			else if (mb.awoken) Call(mb, "OnDisable");
		}

		// ---- destruction ----

		internal static void DestroyAtEndOfFrame(Object obj) { if (!toDestroy.Contains(obj)) toDestroy.Add(obj); }
		internal static void DestroyLater(Object obj, float at) { destroyLater.Add(new KeyValuePair<Object, float>(obj, at)); }

		internal static void DestroyNow(Object obj) {
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.components.ToArray()) Dispose(c, active);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null) {
				// A Transform passed here takes its whole GameObject with it, whereas Unity
				// refuses to destroy a Transform component and logs an error instead.
				if (comp is Transform) { DestroyNow(comp.gameObject); return; }
				Dispose(comp, comp.gameObject.activeInHierarchy);
				comp.gameObject.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void Dispose(Component c, bool active) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !c.gameObject.isAsset) {
				if (active && mb.enabled && mb.awoken) Call(mb, "OnDisable");
				if (mb.awoken) Call(mb, "OnDestroy");
				mb.StopAllCoroutines();
				mb.CancelInvoke();
			}
			c.destroyed = true;
			disposed = true;
		}

		// ---- the frame loop ----

		/// <summary>Runs an action at the start of the next frame, before any Update.</summary>
		public static void AtNextFrame(Action action) { frameActions.Enqueue(action); }

		/// <summary>One frame of 1/30 s: Start, FixedUpdate and physics, Update, coroutines and Invoke, LateUpdate, OnGUI, then the end of the frame.</summary>
		public static void Step() {
			// Every frame is given exactly FrameTime, whatever real time has passed. In Unity, a
			// frame lasts as long as it takes to run.
			Time.BeginFrame(FrameTime);
			Input.BeginFrame();
			StartPending();
			while (frameActions.Count > 0) Guard(frameActions.Dequeue());
			while (fixedTime + Time.fixedDeltaTime <= Time.time) {
				fixedTime += Time.fixedDeltaTime;
				ForEachBehaviour(byMessage[0], mb => Call(mb, "FixedUpdate"));
				Physics.Simulate(Time.fixedDeltaTime);
				AdvanceRoutines(typeof(WaitForFixedUpdate));
			}
			StartPending();
			ForEachBehaviour(byMessage[1], mb => Call(mb, "Update"));
			// As in Unity, Invoke goes on while the object is inactive or the script disabled.
			foreach (MonoBehaviour mb in withInvokes.ToArray())
				if (!mb.destroyed) RunInvocations(mb);
			AdvanceRoutines(null);
			foreach (IFrameUpdate u in tickers.ToArray()) {
				Component c = (Component)u;
				if (!c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled) && c.gameObject.activeInHierarchy) Guard(u.FrameUpdate);
			}
			ForEachBehaviour(byMessage[2], mb => Call(mb, "LateUpdate"));
			// OnGUI runs once a frame here with no GUI event. Unity calls it at least twice a
			// frame, for layout and repaint, and once more for each input event.
			ForEachBehaviour(byMessage[3], mb => Call(mb, "OnGUI"));
			AdvanceRoutines(typeof(WaitForEndOfFrame));
			EndFrame();
		}

		/// <summary>Runs frames for that much game time (at least one frame).</summary>
		public static void Run(float seconds) {
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}

		static void StartPending() {
			bool any = true;
			while (any) {
				any = false;
				ForEachBehaviour(unstarted, mb => {
					if (mb.started) return;
					mb.started = true;
					any = true;
					object r = Call(mb, "Start");
					if (r is IEnumerator) StartRoutine(mb, (IEnumerator)r, "Start");
				});
			}
		}

		/// <summary>The enabled behaviours of active objects in the list.</summary>
		static void ForEachBehaviour(List<MonoBehaviour> list, Action<MonoBehaviour> action) {
			foreach (MonoBehaviour mb in list.ToArray())
				if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) action(mb);
		}

		static void EndFrame() {
			Input.EndFrame();
			foreach (KeyValuePair<Object, float> d in destroyLater.ToArray())
				if (d.Value <= Time.time) { destroyLater.Remove(d); DestroyAtEndOfFrame(d.Key); }
			while (toDestroy.Count > 0) {
				Object[] batch = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object o in batch) DestroyNow(o);
			}
			if (disposed) {
				disposed = false;
				foreach (List<MonoBehaviour> l in byMessage) l.RemoveAll(c => c.destroyed);
				tickers.RemoveAll(c => ((Component)c).destroyed);
				physical.RemoveAll(c => c.destroyed);
			}
			unstarted.RemoveAll(c => c.started || c.destroyed);
			withRoutines.RemoveAll(c => c.routines.Count == 0 || c.destroyed);
			withInvokes.RemoveAll(c => c.invocations.Count == 0 || c.destroyed);
			if (sceneToLoad != null) {
				string name = sceneToLoad;
				sceneToLoad = null;
				LoadScene(name);
			}
		}

		// ---- calls by name ----

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo FindMethod(Type type, string name) {
			(Type, string) key = (type, name);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			methods[key] = m;
			return m;
		}

		/// <summary>Calls a message method by name; the exception it throws is logged as Unity does, and the frame goes on.</summary>
		internal static object Call(MonoBehaviour mb, string name) { return Call(mb, name, null, false); }

		static object Call(MonoBehaviour mb, string name, object arg, bool hasArg) {
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return null;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { hasArg ? arg : Missing(m) };
			try {
				return m.Invoke(mb, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			} catch (ArgumentException e) {
				Debug.LogException(e);
			}
			return null;
		}
		static object Missing(MethodInfo m) {
			ParameterInfo p = m.GetParameters()[0];
			if (p.HasDefaultValue) return p.DefaultValue;
			return p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null;
		}

		/// <summary>SendMessage: every MonoBehaviour of an active GameObject with a method of that name; true when one had it.</summary>
		internal static bool Send(GameObject go, string name, object value) {
			if (go == null || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || FindMethod(mb.GetType(), name) == null) continue;
				any = true;
				object r = Call(mb, name, value, value != null);
				if (r is IEnumerator) StartRoutine(mb, (IEnumerator)r, name);
			}
			return any;
		}

		static void Guard(Action a) {
			try { a(); } catch (Exception e) { Debug.LogException(e); }
		}

		// ---- Invoke ----

		public class Invocation {
			public string method;
			public float at;
			public float repeat;
		}

		static void RunInvocations(MonoBehaviour mb) {
			foreach (Invocation i in mb.invocations.ToArray()) {
				if (i.at > Time.time || !mb.invocations.Contains(i)) continue;
				if (i.repeat > 0f) i.at += i.repeat; else mb.invocations.Remove(i);
				object r = Call(mb, i.method);
				if (r is IEnumerator) StartRoutine(mb, (IEnumerator)r, i.method);
			}
		}

		// ---- coroutines ----

		public class Routine {
			public MonoBehaviour owner;
			public IEnumerator root;
			public string methodName;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait;
			public float waitUntil;
			public int frame;
			public bool stopped, done;
		}

		internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator e, string methodName) {
			if (!mb.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = mb, root = e, methodName = methodName };
			r.stack.Push(e);
			Coroutine handle = new Coroutine { routine = r };
			mb.routines.Add(r);
			if (!withRoutines.Contains(mb)) withRoutines.Add(mb);
			Advance(r);
			return handle;
		}

		/// <summary>Coroutines go on while their behaviour is disabled; deactivating its object stops them.</summary>
		static void AdvanceRoutines(Type phase) {
			foreach (MonoBehaviour mb in withRoutines.ToArray())
				if (!mb.destroyed && mb.gameObject.activeInHierarchy) AdvanceRoutines(mb, phase);
		}

		static void AdvanceRoutines(MonoBehaviour mb, Type phase) {
			foreach (Routine r in mb.routines.ToArray()) {
				if (r.stopped || r.done) { mb.routines.Remove(r); continue; }
				if (r.frame == Time.frameCount && phase == null) continue;
				if (Ready(r, phase)) Advance(r);
				if (r.stopped || r.done) mb.routines.Remove(r);
			}
		}

		static bool Ready(Routine r, Type phase) {
			object w = r.wait;
			if (w is WaitForEndOfFrame || w is WaitForFixedUpdate) return w.GetType() == phase;
			if (phase != null) return false;
			if (w == null) return true;
			if (w is WaitForSeconds) return Time.time >= r.waitUntil;
			if (w is Coroutine) return ((Coroutine)w).routine == null || ((Coroutine)w).routine.done || ((Coroutine)w).routine.stopped;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}

		static void Advance(Routine r) {
			r.frame = Time.frameCount;
			while (r.stack.Count > 0 && !r.stopped) {
				IEnumerator top = r.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e);
					r.done = true;
					return;
				}
				if (!more) { r.stack.Pop(); continue; }
				object cur = top.Current;
				if (cur is IEnumerator) {
					r.stack.Push((IEnumerator)cur);
					continue;
				}
				r.wait = cur;
				if (cur is WaitForSeconds) r.waitUntil = Time.time + ((WaitForSeconds)cur).seconds;
				return;
			}
			r.done = true;
		}

		// ---- serialized fields: what Unity's deserializer gives an unassigned field ----

		static void Fill(Component c) {
			if (c.GetType().Assembly == typeof(Host).Assembly) return;
			FillFields(c, c.GetType(), c.gameObject, 0);
		}

		static void FillFields(object target, Type type, GameObject owner, int nesting) {
			if (nesting > 4) return;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (f.GetValue(target) != null) continue;
					bool hidden = f.GetCustomAttribute<HideInInspector>() != null;
					object value = DefaultValue(f.FieldType, f.Name, owner, hidden, nesting);
					if (value != null) f.SetValue(target, value);
				}
			}
		}

		static object DefaultValue(Type ft, string name, GameObject owner, bool hidden, int nesting) {
			if (ft == typeof(string)) return string.Empty;
			if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
			if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
			if (typeof(Object).IsAssignableFrom(ft)) return hidden ? null : Placeholder(ft, name, owner);
			if (ft.IsClass && !ft.IsAbstract && ft.IsSerializable && !typeof(Delegate).IsAssignableFrom(ft)
				&& ft.Namespace != "System" && ft.GetConstructor(Type.EmptyTypes) != null) {
				object o = Activator.CreateInstance(ft);
				FillFields(o, ft, owner, nesting + 1);
				return o;
			}
			return null;
		}

		/// <summary>
		/// A blank object for an unassigned reference to an engine type: a child GameObject named after the field holding the
		/// component asked, or a blank asset. A reference to one of the game's own scripts stays null, as Unity leaves an
		/// unassigned one, since the code tests such references for null; builders set the ones the scene holds.
		/// </summary>
		static Object Placeholder(Type ft, string name, GameObject owner) {
			if (ft.IsAbstract || ft.IsInterface || ft.Assembly != typeof(Host).Assembly) return null;
			if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft)) {
				if (owner == null) return null;
				// Unity leaves every unassigned reference null. Here, one to an engine type gets a
				// new child object named after the field, and that child then turns up in Find, in
				// the child searches and in the display.
				GameObject go = new GameObject(name);
				go.isAsset = owner.isAsset;
				go.transform.SetParent(owner.transform, false);
				if (ft == typeof(GameObject)) return go;
				if (typeof(Transform).IsAssignableFrom(ft)) return go.transform;
				return go.AddComponent(ft);
			}
			if (ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
			Object asset = (Object)Activator.CreateInstance(ft, true);
			asset.name = name;
			return asset;
		}
	}
}
