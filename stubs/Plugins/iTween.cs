// Stand-in for the iTween plug-in: MoveTo (to a position or along a path), RotateTo and ScaleTo as a component on the target that eases over Time.deltaTime, then sends "oncomplete" to "oncompletetarget" (default the target) with "oncompleteparams"; Pause and Resume.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	/// <summary>
	/// Only eight of iTween's ease types exist here; iTween also has others, such as spring and
	/// bounce.
	/// </summary>
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInSine, easeOutSine, easeInOutSine, easeOutExpo }
	enum Kind { Move, Rotate, Scale }

	Kind kind;
	Hashtable args;
	float time = 1f, delay, elapsed;
	EaseType easeType = EaseType.easeOutExpo;
	bool begun, paused, orientToPath;
	Vector3 from, to;
	Vector3[] path;

	/// <summary>Pairs of key and value: iTween.Hash("position", p, "time", 1f, ...).</summary>
	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		if (args.Length % 2 != 0) { Debug.LogError("Tween Error: Hash requires an even number of arguments!"); return h; }
		for (int i = 0; i < args.Length; i += 2) h[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }

	public static void Pause(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) t.paused = true; }
	public static void Resume(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) t.paused = false; }

	/// <summary>A new tween replaces a running one of the same kind on the target.</summary>
	static void Launch(GameObject target, Hashtable args, Kind kind) {
		if (target == null) return;
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.kind == kind) { old.enabled = false; Destroy(old); }
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		// iTween's speed, looptype, islocal, onstart, onupdate and ignoretimescale keys are never
		// read here, so they have no effect.
		if (args.Contains("time")) t.time = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) t.delay = Convert.ToSingle(args["delay"]);
		// A name outside these eight, such as iTween's easeInCubic, makes Enum.TryParse fail and
		// set easeType to linear, the enum's first value, instead of giving that curve.
		if (args["easetype"] is EaseType) t.easeType = (EaseType)args["easetype"];
		else if (args["easetype"] is string) Enum.TryParse((string)args["easetype"], out t.easeType);
		t.orientToPath = args["orienttopath"] is bool && (bool)args["orienttopath"];
	}

	static Vector3 Target(object value, Func<Transform, Vector3> of) {
		Transform tr = value as Transform;
		return tr != null ? of(tr) : (Vector3)value;
	}

	/// <summary>Start values are taken when the delay is over, as iTween does.</summary>
	void Begin() {
		switch (kind) {
		case Kind.Move:
			from = transform.position;
			if (args.Contains("path")) {
				Vector3[] nodes = args["path"] as Vector3[] ?? Array.ConvertAll((Transform[])args["path"], x => x.position);
				bool moveToPath = !(args["movetopath"] is bool) || (bool)args["movetopath"];
				if (moveToPath && nodes.Length > 0 && nodes[0] != from) {
					Vector3[] withStart = new Vector3[nodes.Length + 1];
					withStart[0] = from;
					nodes.CopyTo(withStart, 1);
					nodes = withStart;
				}
				// Catmull-Rom control points: the ends are mirrored, as iTween's path generator does.
				path = new Vector3[nodes.Length + 2];
				nodes.CopyTo(path, 1);
				path[0] = nodes.Length > 1 ? nodes[0] + (nodes[0] - nodes[1]) : nodes[0];
				path[path.Length - 1] = nodes.Length > 1 ? nodes[nodes.Length - 1] + (nodes[nodes.Length - 1] - nodes[nodes.Length - 2]) : nodes[0];
				to = nodes[nodes.Length - 1];
			} else to = Target(args["position"], x => x.position);
			break;
		case Kind.Rotate:
			from = transform.eulerAngles;
			to = Target(args["rotation"], x => x.eulerAngles);
			break;
		case Kind.Scale:
			from = transform.localScale;
			to = Target(args["scale"], x => x.localScale);
			break;
		}
	}

	void Update() {
		if (paused) return;
		elapsed += Time.deltaTime;
		if (!begun) {
			if (elapsed < delay) return;
			begun = true;
			elapsed -= delay;
			Begin();
		}
		float p = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
		Apply(p >= 1f ? 1f : Ease(easeType, p));
		if (p < 1f) return;
		enabled = false;
		Destroy(this);
		if (args.Contains("oncomplete")) {
			GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
			receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}

	void Apply(float e) {
		switch (kind) {
		case Kind.Move:
			if (path == null) { transform.position = Vector3.LerpUnclamped(from, to, e); break; }
			transform.position = PointOnPath(e);
			if (orientToPath && e < 1f) {
				Vector3 ahead = PointOnPath(Mathf.Min(1f, e + 0.05f));
				if (ahead != transform.position) transform.LookAt(ahead);
			}
			break;
		case Kind.Rotate:
			transform.eulerAngles = e >= 1f ? to : new Vector3(from.x + Mathf.DeltaAngle(from.x, to.x) * e,
				from.y + Mathf.DeltaAngle(from.y, to.y) * e, from.z + Mathf.DeltaAngle(from.z, to.z) * e);
			break;
		case Kind.Scale:
			transform.localScale = Vector3.LerpUnclamped(from, to, e);
			break;
		}
	}

	/// <summary>The Catmull-Rom spline through the path's nodes, the sections taking equal shares of t.</summary>
	Vector3 PointOnPath(float t) {
		int sections = path.Length - 3;
		if (sections < 1) return path[1];
		int i = Mathf.Min(Mathf.FloorToInt(t * sections), sections - 1);
		float u = t * sections - i;
		Vector3 a = path[i], b = path[i + 1], c = path[i + 2], d = path[i + 3];
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}

	static float Ease(EaseType type, float t) {
		switch (type) {
		case EaseType.easeInQuad: return t * t;
		case EaseType.easeOutQuad: return -t * (t - 2f);
		case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
		case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
		case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
		case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
		case EaseType.easeOutExpo: return 1f - Mathf.Pow(2f, -10f * t);
		default: return t;
		}
	}
}
