// Stand-in for UnityEngine's colliders, PhysicMaterial, Collision, ContactPoint and RaycastHit (Unity engine).
namespace UnityEngine {

	/// <summary>Bounce and friction of a surface; two touching colliders use the average of theirs (0.6 each without a material).</summary>
	public class PhysicMaterial : Object {
		public float bounciness { get; set; } = 0.6f;
		public float dynamicFriction { get; set; } = 0.6f;
	}

	/// <summary>A shape in world space, placed and scaled by the Transform (position, rotation, lossyScale).</summary>
	public abstract class Collider : Component {
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public PhysicMaterial sharedMaterial { get; set; }

		/// <summary>The Rigidbody on this object or the nearest parent that has one.</summary>
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		internal abstract Shape WorldShape();

		internal static float MaxAbs(float a, float b) { return Mathf.Max(Mathf.Abs(a), Mathf.Abs(b)); }
	}

	public class SphereCollider : Collider {
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override Shape WorldShape() {
			Vector3 s = transform.lossyScale, c = transform.TransformPoint(center);
			return Shape.Round(c, c, radius * MaxAbs(MaxAbs(s.x, s.y), s.z));
		}
	}

	public class CapsuleCollider : Collider {
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		/// <summary>The axis of the height: 0 X, 1 Y, 2 Z.</summary>
		public int direction { get; set; } = 1;
		internal override Shape WorldShape() {
			Vector3 s = transform.lossyScale, axis = direction == 0 ? Vector3.right : direction == 2 ? Vector3.forward : Vector3.up;
			float along = Mathf.Abs(direction == 0 ? s.x : direction == 2 ? s.z : s.y);
			float r = radius * (direction == 0 ? MaxAbs(s.y, s.z) : direction == 2 ? MaxAbs(s.x, s.y) : MaxAbs(s.x, s.z));
			float half = Mathf.Max(0f, height * along * 0.5f - r);
			Vector3 c = transform.TransformPoint(center), d = transform.rotation * axis * half;
			return Shape.Round(c - d, c + d, r);
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Shape WorldShape() {
			Vector3 s = transform.lossyScale;
			Quaternion q = transform.rotation;
			Vector3 h = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) * 0.5f;
			return new Shape { box = true, a = transform.TransformPoint(center), ax = q * Vector3.right, ay = q * Vector3.up, az = q * Vector3.forward, h = h };
		}
	}

	public struct ContactPoint {
		public Vector3 point { get; internal set; }
		/// <summary>Points from the other collider towards this one.</summary>
		public Vector3 normal { get; internal set; }
		public Collider thisCollider { get; internal set; }
		public Collider otherCollider { get; internal set; }
		public float separation { get; internal set; }
	}

	/// <summary>What OnCollisionEnter/Stay/Exit get, seen from the receiving object: the other collider and its body.</summary>
	public class Collision {
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get; internal set; }
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		/// <summary>The other body's velocity minus this one's, before the impact.</summary>
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	public struct RaycastHit {
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
	}
}
