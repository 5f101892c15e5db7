// Stand-in for UnityEngine.Physics (Unity engine): a plain, deterministic step of rigid bodies and colliders, and ray casts.
using System;
using System.Collections.Generic;
using HeadlessUnity;

namespace UnityEngine {

	/// <summary>A collider's world shape: a segment with a radius (sphere when a == b, else capsule) or an oriented box.</summary>
	internal struct Shape {
		public bool box;
		public Vector3 a, b;          // round: segment ends; box: a is the centre
		public float r;               // round: radius
		public Vector3 ax, ay, az, h; // box: unit axes and half extents

		public static Shape Round(Vector3 a, Vector3 b, float r) { return new Shape { a = a, b = b, r = r }; }
		public float Size { get { return box ? Mathf.Min(h.x, Mathf.Min(h.y, h.z)) : r; } }
		public Vector3 Local(Vector3 p) { Vector3 d = p - a; return new Vector3(Vector3.Dot(d, ax), Vector3.Dot(d, ay), Vector3.Dot(d, az)); }
		public Vector3 World(Vector3 l) { return a + ax * l.x + ay * l.y + az * l.z; }
		public Vector3 Axis(int i) { return i == 0 ? ax : i == 1 ? ay : az; }
		public Bounds Bounds() {
			if (box) {
				Vector3 e = Abs(ax) * h.x + Abs(ay) * h.y + Abs(az) * h.z;
				return new Bounds(a, e * 2f);
			}
			Bounds bb = new Bounds(a, Vector3.zero);
			bb.Encapsulate(b);
			bb.extents += Vector3.one * r;
			return bb;
		}
		static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
	}

	public static class Physics {
		public const int DefaultRaycastLayers = -5;
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
		/// <summary>Impacts slower than this (m/s) do not bounce.</summary>
		public static float bounceThreshold { get; set; } = 2f;
		public static bool queriesHitTriggers { get; set; } = true;

		const float Skin = 0.01f;
		const int MaxSubsteps = 12;

		class Pair {
			public Collider a, b;
			public bool trigger;
			public Vector3 point, normal, relVel; // normal from b to a; relVel = a's velocity minus b's
			public float depth;
		}
		static List<Pair> lastPairs = new List<Pair>();

		// ---- the fixed step ----

		/// <summary>One fixed step: integrates the bodies, resolves contacts in sub-steps short enough for the ball not to pass through the rim, then sends the collision and trigger messages.</summary>
		internal static void Simulate(float dt) {
			List<Collider> cols = new List<Collider>();
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (Component c in Host.physical) {
				if (c.destroyed || !c.gameObject.activeInHierarchy) continue;
				if (c is Collider && ((Collider)c).enabled) cols.Add((Collider)c);
				else if (c is Rigidbody) bodies.Add((Rigidbody)c);
			}
			List<Rigidbody> owners = cols.ConvertAll(c => c.attachedRigidbody);
			for (int i = cols.Count - 1; i >= 0; i--)
				if (owners[i] != null && !owners[i].detectCollisions) { cols.RemoveAt(i); owners.RemoveAt(i); }
			int n = cols.Count;
			Rigidbody[] rbOf = owners.ToArray();

			foreach (Rigidbody rb in bodies) rb.Integrate(dt, gravity);

			Shape[] shapes = new Shape[n];
			Bounds[] bounds = new Bounds[n];
			List<int> movers = new List<int>(), triggers = new List<int>();
			int steps = 1;
			for (int i = 0; i < n; i++) {
				shapes[i] = cols[i].WorldShape();
				bounds[i] = Grow(shapes[i].Bounds());
				if (cols[i].isTrigger) triggers.Add(i);
				if (!Moves(rbOf[i])) continue;
				movers.Add(i);
				if (!cols[i].isTrigger)
					steps = Math.Max(steps, (int)Math.Ceiling(rbOf[i].velocity.magnitude * dt / Mathf.Max(0.01f, 0.5f * shapes[i].Size)));
			}
			// Unity's default discrete detection tests contacts once per fixed step, while here a
			// fast non-trigger mover splits the step into several shorter ones. For example, at 20
			// m/s with dt 0.02 and a sphere of radius 0.1, the step count is ceil(0.4 / max(0.01,
			// 0.05)) = 8, and it is capped at 12.
			steps = Math.Min(steps, MaxSubsteps);

			Dictionary<long, Pair> now = new Dictionary<long, Pair>();
			List<Pair> order = new List<Pair>();
			HashSet<long> last = new HashSet<long>();
			foreach (Pair p in lastPairs) last.Add(Key(p.a, p.b));
			float h = dt / steps;
			for (int s = 0; s < steps; s++) {
				foreach (Rigidbody rb in bodies) rb.Move(h);
				foreach (int i in movers) { shapes[i] = cols[i].WorldShape(); bounds[i] = Grow(shapes[i].Bounds()); }
				foreach (int i in movers) {
					if (cols[i].isTrigger) continue;
					for (int j = 0; j < n; j++) {
						if (j == i || cols[j].isTrigger || rbOf[j] == rbOf[i] || (j < i && Moves(rbOf[j]))) continue;
						if (!bounds[i].Intersects(bounds[j])) continue;
						Vector3 normal, point;
						float depth = Contact(shapes[i], shapes[j], out normal, out point);
						long key = Key(cols[i], cols[j]);
						if (depth <= 0f && !(depth > -Skin && (last.Contains(key) || now.ContainsKey(key)))) continue;
						Pair p;
						if (!now.TryGetValue(key, out p)) {
							p = new Pair { a = cols[i], b = cols[j], point = point, normal = normal, depth = depth, relVel = Vel(rbOf[i]) - Vel(rbOf[j]) };
							now[key] = p;
							order.Add(p);
						}
						if (depth <= 0f) continue;
						Resolve(rbOf[i], Moves(rbOf[j]) ? rbOf[j] : null, cols[i], cols[j], normal, depth);
						shapes[i] = cols[i].WorldShape();
						bounds[i] = Grow(shapes[i].Bounds());
						if (Moves(rbOf[j])) { shapes[j] = cols[j].WorldShape(); bounds[j] = Grow(shapes[j].Bounds()); }
					}
				}
				// Triggers are looked at in every sub-step, so a fast ball cannot skip the thin hoop trigger.
				foreach (int i in triggers) {
					for (int j = 0; j < n; j++) {
						if (j == i || (rbOf[i] == null && rbOf[j] == null) || rbOf[i] == rbOf[j] || !bounds[i].Intersects(bounds[j])) continue;
						long key = Key(cols[i], cols[j]);
						Vector3 normal, point;
						if (now.ContainsKey(key) || Contact(shapes[i], shapes[j], out normal, out point) < 0f) continue;
						Pair p = new Pair { a = cols[i], b = cols[j], trigger = true };
						now[key] = p;
						order.Add(p);
					}
				}
			}

			List<Pair> previous = lastPairs;
			lastPairs = order;
			foreach (Pair p in order) Notify(p, last.Contains(Key(p.a, p.b)) ? "Stay" : "Enter");
			foreach (Pair p in previous)
				if (!now.ContainsKey(Key(p.a, p.b)) && Alive(p.a) && Alive(p.b)) Notify(p, "Exit");
		}

		static bool Moves(Rigidbody rb) { return rb != null && rb.Dynamic; }
		static Vector3 Vel(Rigidbody rb) { return Moves(rb) ? rb.velocity : Vector3.zero; }
		static long Key(Collider a, Collider b) {
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
		}
		static Bounds Grow(Bounds b) { b.extents += Vector3.one * Skin; return b; }
		static bool Alive(Collider c) { return c != null && c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy; }

		/// <summary>Pushes the bodies apart and bounces them (average bounciness, none under bounceThreshold); friction takes part of the sliding speed.</summary>
		static void Resolve(Rigidbody ra, Rigidbody rb, Collider ca, Collider cb, Vector3 n, float depth) {
			float ia = 1f / Mathf.Max(ra.mass, 1e-4f), ib = rb == null ? 0f : 1f / Mathf.Max(rb.mass, 1e-4f), sum = ia + ib;
			ra.Push(n * (depth * ia / sum));
			if (rb != null) rb.Push(-n * (depth * ib / sum));
			Vector3 rel = ra.velocity - (rb == null ? Vector3.zero : rb.velocity);
			float vn = Vector3.Dot(rel, n);
			if (vn >= 0f) return;
			float e = -vn < bounceThreshold ? 0f : (Bounce(ca) + Bounce(cb)) * 0.5f;
			float dn = -(1f + e) * vn;
			Vector3 vt = rel - n * vn;
			float st = vt.magnitude;
			// Sliding speed lost to friction, at most 2/7 of it: the part a rolling ball turns into spin.
			float ft = st > 1e-6f ? Mathf.Min(st, (Friction(ca) + Friction(cb)) * 0.5f * dn) * (2f / 7f) : 0f;
			// The friction here is also other than Unity's. Unity can remove up to the combined
			// coefficient times the normal change, but this code takes only 2/7 of that. For
			// example, with a sliding speed of 3, dn 4 and friction 0.6, it takes min(3, 2.4) *
			// 2/7 ≈ 0.69.
			Vector3 change = n * dn - (st > 1e-6f ? vt * (ft / st) : Vector3.zero);
			ra.ChangeVelocity(change * (ia / sum));
			if (rb != null) rb.ChangeVelocity(-change * (ib / sum));
		}
		/// <summary>
		/// A collider without a material bounces with 0.6 here, where Unity's default material has
		/// a bounciness of 0. Its friction of 0.6 matches Unity's.
		/// </summary>
		static float Bounce(Collider c) { return c.sharedMaterial != null ? c.sharedMaterial.bounciness : 0.6f; }
		static float Friction(Collider c) { return c.sharedMaterial != null ? c.sharedMaterial.dynamicFriction : 0.6f; }

		/// <summary>OnCollision/OnTrigger + phase to both colliders' objects and to their bodies' objects.</summary>
		static void Notify(Pair p, string phase) {
			if (p.trigger) {
				Send(p.a, "OnTrigger" + phase, p.b);
				Send(p.b, "OnTrigger" + phase, p.a);
				return;
			}
			Send(p.a, "OnCollision" + phase, Seen(p.a, p.b, p.normal, -p.relVel, p.point, p.depth));
			Send(p.b, "OnCollision" + phase, Seen(p.b, p.a, -p.normal, p.relVel, p.point, p.depth));
		}
		static Collision Seen(Collider self, Collider other, Vector3 normal, Vector3 relVel, Vector3 point, float depth) {
			ContactPoint cp = new ContactPoint { point = point, normal = normal, thisCollider = self, otherCollider = other, separation = -depth };
			return new Collision { collider = other, rigidbody = other.attachedRigidbody, relativeVelocity = relVel, contacts = new[] { cp } };
		}
		static void Send(Collider self, string message, object arg) {
			if (self == null || self.gameObject == null) return;
			GameObject go = self.gameObject;
			Host.Send(go, message, arg);
			Rigidbody rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != go) Host.Send(rb.gameObject, message, arg);
		}

		// ---- contacts between shapes ----

		/// <summary>Penetration depth of s into t (negative: the gap), the normal from t towards s and a point on t's surface.</summary>
		static float Contact(Shape s, Shape t, out Vector3 n, out Vector3 point) {
			if (!s.box && !t.box) {
				Vector3 c1, c2;
				ClosestOnSegments(s.a, s.b, t.a, t.b, out c1, out c2);
				Vector3 d = c1 - c2;
				float dist = d.magnitude;
				n = dist > 1e-6f ? d / dist : Vector3.up;
				point = c2 + n * t.r;
				return s.r + t.r - dist;
			}
			if (!s.box) return RoundBox(s, t, out n, out point);
			if (!t.box) {
				float depth = RoundBox(t, s, out n, out point);
				point -= n * depth;
				n = -n;
				return depth;
			}
			// Two boxes: their world bounds, pushed apart along the axis of least overlap.
			Bounds bs = s.Bounds(), bt = t.Bounds();
			// Two rotated boxes collide here as their axis-aligned world bounds. They can
			// therefore report overlap while a gap still lies between the real boxes, and the
			// normal is always a world axis. Unity tests the rotated boxes themselves.
			float best = float.MaxValue;
			n = Vector3.up;
			for (int i = 0; i < 3; i++) {
				float o = Mathf.Min(C(bs.max, i), C(bt.max, i)) - Mathf.Max(C(bs.min, i), C(bt.min, i));
				if (o < best) { best = o; n = Set(Vector3.zero, i, C(bs.center, i) >= C(bt.center, i) ? 1f : -1f); }
			}
			point = bs.center - n * Vector3.Dot(bs.extents, new Vector3(Mathf.Abs(n.x), Mathf.Abs(n.y), Mathf.Abs(n.z)));
			return best;
		}

		/// <summary>A sphere or capsule against a box; a capsule is tried at points along its segment and the deepest counts.</summary>
		static float RoundBox(Shape s, Shape bx, out Vector3 n, out Vector3 point) {
			// A capsule meets a box here only at 2 to 9 sample spheres along its segment. For
			// example, a segment of length 1 with radius 0.25 gives ceil(4) + 1 = 5 samples. Unity
			// tests the whole capsule, so here a box edge between two samples can sink deeper than
			// it would there.
			int k = s.a == s.b ? 1 : Mathf.Clamp((int)Math.Ceiling((s.b - s.a).magnitude / Mathf.Max(s.r, 1e-3f)) + 1, 2, 9);
			float best = float.MinValue;
			n = Vector3.up; point = s.a;
			for (int i = 0; i < k; i++) {
				Vector3 c = k == 1 ? s.a : Vector3.Lerp(s.a, s.b, i / (float)(k - 1)), nn, pp;
				float d = SphereBox(c, s.r, bx, out nn, out pp);
				if (d > best) { best = d; n = nn; point = pp; }
			}
			return best;
		}

		static float SphereBox(Vector3 c, float r, Shape bx, out Vector3 n, out Vector3 point) {
			Vector3 l = bx.Local(c);
			Vector3 q = new Vector3(Mathf.Clamp(l.x, -bx.h.x, bx.h.x), Mathf.Clamp(l.y, -bx.h.y, bx.h.y), Mathf.Clamp(l.z, -bx.h.z, bx.h.z));
			Vector3 d = l - q;
			float dist = d.magnitude;
			if (dist > 1e-6f) {
				d /= dist;
				n = bx.ax * d.x + bx.ay * d.y + bx.az * d.z;
				point = bx.World(q);
				return r - dist;
			}
			// The centre is inside: out through the nearest face.
			int axis = 0;
			float least = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				float pen = C(bx.h, i) - Mathf.Abs(C(l, i));
				if (pen < least) { least = pen; axis = i; }
			}
			float sign = C(l, axis) >= 0f ? 1f : -1f;
			n = bx.Axis(axis) * sign;
			point = bx.World(Set(l, axis, C(bx.h, axis) * sign));
			return r + least;
		}

		/// <summary>Closest points of segments p1-q1 and p2-q2 (Ericson, Real-Time Collision Detection 5.1.9).</summary>
		static void ClosestOnSegments(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2, out Vector3 c1, out Vector3 c2) {
			Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
			float a = Vector3.Dot(d1, d1), e = Vector3.Dot(d2, d2), f = Vector3.Dot(d2, r), s, t;
			if (a <= 1e-9f && e <= 1e-9f) { s = t = 0f; }
			else if (a <= 1e-9f) { s = 0f; t = Mathf.Clamp01(f / e); }
			else {
				float c = Vector3.Dot(d1, r);
				if (e <= 1e-9f) { t = 0f; s = Mathf.Clamp01(-c / a); }
				else {
					float b = Vector3.Dot(d1, d2), denom = a * e - b * b;
					s = denom > 1e-9f ? Mathf.Clamp01((b * f - c * e) / denom) : 0f;
					t = (b * s + f) / e;
					if (t < 0f) { t = 0f; s = Mathf.Clamp01(-c / a); }
					else if (t > 1f) { t = 1f; s = Mathf.Clamp01((b - c) / a); }
				}
			}
			c1 = p1 + d1 * s;
			c2 = p2 + d2 * t;
		}

		// ---- ray casts ----

		/// <summary>The nearest collider the ray enters within maxDistance; colliders the ray starts inside are not hit, as in Unity.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			hitInfo = default(RaycastHit);
			bool any = false;
			foreach (RaycastHit h in Cast(origin, direction, maxDistance, layerMask))
				if (!any || h.distance < hitInfo.distance) { hitInfo = h; any = true; }
			return any;
		}

		static List<RaycastHit> Cast(Vector3 o, Vector3 dir, float max, int mask) {
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 d = dir.normalized;
			if (d == Vector3.zero) return hits;
			foreach (GameObject go in Host.SceneObjects()) {
				if (!go.activeInHierarchy || (mask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components) {
					Collider col = c as Collider;
					if (col == null || !col.enabled || (col.isTrigger && !queriesHitTriggers)) continue;
					float t;
					Vector3 n;
					if (RayShape(col.WorldShape(), o, d, out t, out n) && t <= max)
						hits.Add(new RaycastHit { point = o + d * t, normal = n, distance = t, collider = col });
				}
			}
			return hits;
		}

		/// <summary>Where the ray o + d t (d of unit length, t >= 0) enters the shape, with the surface normal there.</summary>
		static bool RayShape(Shape s, Vector3 o, Vector3 d, out float t, out Vector3 n) {
			t = 0f; n = Vector3.zero;
			if (s.box) {
				Vector3 lo = s.Local(o), ld = new Vector3(Vector3.Dot(d, s.ax), Vector3.Dot(d, s.ay), Vector3.Dot(d, s.az));
				float tmin = float.MinValue, tmax = float.MaxValue;
				int axis = -1;
				for (int i = 0; i < 3; i++) {
					float di = C(ld, i), oi = C(lo, i), hi = C(s.h, i);
					if (Mathf.Abs(di) < 1e-9f) {
						if (Mathf.Abs(oi) > hi) return false;
						continue;
					}
					float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
					if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
					if (t1 > tmin) { tmin = t1; axis = i; }
					tmax = Mathf.Min(tmax, t2);
					if (tmin > tmax) return false;
				}
				if (axis < 0 || tmin < 0f) return false;
				t = tmin;
				n = s.Axis(axis) * (C(ld, axis) > 0f ? -1f : 1f);
				return true;
			}
			Vector3 c1, c2;
			ClosestOnSegments(o, o, s.a, s.b, out c1, out c2);
			if ((o - c2).sqrMagnitude <= s.r * s.r) return false;
			bool any = false;
			float tc;
			if (RaySphere(o, d, s.a, s.r, out tc)) { t = tc; any = true; }
			if (RaySphere(o, d, s.b, s.r, out tc) && (!any || tc < t)) { t = tc; any = true; }
			Vector3 ba = s.b - s.a, oc = o - s.a;
			float baba = Vector3.Dot(ba, ba), bard = Vector3.Dot(ba, d), baoc = Vector3.Dot(ba, oc);
			float k2 = baba - bard * bard, k1 = baba * Vector3.Dot(oc, d) - baoc * bard, k0 = baba * Vector3.Dot(oc, oc) - baoc * baoc - s.r * s.r * baba;
			float disc = k1 * k1 - k2 * k0;
			if (baba > 1e-9f && k2 > 1e-9f && disc >= 0f) {
				tc = (-k1 - Mathf.Sqrt(disc)) / k2;
				float y = baoc + tc * bard;
				if (tc >= 0f && y > 0f && y < baba && (!any || tc < t)) { t = tc; any = true; }
			}
			if (!any) return false;
			Vector3 p = o + d * t, onAxis;
			ClosestOnSegments(p, p, s.a, s.b, out c1, out onAxis);
			n = (p - onAxis).normalized;
			return true;
		}

		static float C(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
		static Vector3 Set(Vector3 v, int i, float x) { if (i == 0) v.x = x; else if (i == 1) v.y = x; else v.z = x; return v; }

		static bool RaySphere(Vector3 o, Vector3 d, Vector3 c, float r, out float t) {
			Vector3 oc = o - c;
			float b = Vector3.Dot(oc, d), disc = b * b - (Vector3.Dot(oc, oc) - r * r);
			t = disc < 0f ? -1f : -b - Mathf.Sqrt(disc);
			return t >= 0f;
		}
	}
}
