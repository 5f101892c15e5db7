// Stand-in for UnityEngine.Rigidbody and its enums (Unity engine): the state that Physics.Simulate integrates.
using System;

namespace UnityEngine {

	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	[Flags]
	public enum RigidbodyConstraints {
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	/// <summary>A body moved by Physics.Simulate unless kinematic. Forces added between steps act on the next fixed step.</summary>
	public class Rigidbody : Component {
		Vector3 v, w;
		internal Vector3 accel, dv, angAccel, dw, drift;
		internal bool sleeping;

		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public bool detectCollisions { get; set; } = true;
		/// <summary>
		/// Move sets the Transform directly whatever this holds, where Unity's Interpolate and
		/// Extrapolate smooth the drawn Transform between fixed steps.
		/// </summary>
		public RigidbodyInterpolation interpolation { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public Vector3 velocity { get { return v; } set { v = value; sleeping = false; } }
		/// <summary>
		/// This reads and writes the Transform at once. In Unity, setting Rigidbody.position moves
		/// the body, and the Transform follows only after the next physics step.
		/// </summary>
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			if (isKinematic) return;
			sleeping = false;
			float m = mass > 0f ? mass : 1f;
			if (mode == ForceMode.Force) accel += force / m;
			else if (mode == ForceMode.Acceleration) accel += force;
			else if (mode == ForceMode.Impulse) dv += force / m;
			else dv += force;
		}

		internal bool Dynamic { get { return !isKinematic && !destroyed; } }

		/// <summary>Applies the forces gathered since the last step, gravity, drag and the constraints.</summary>
		internal void Integrate(float dt, Vector3 gravity) {
			Vector3 a = accel, impulse = dv, aa = angAccel, ai = dw;
			accel = dv = angAccel = dw = drift = Vector3.zero;
			if (isKinematic || sleeping) return;
			Vector3 gain = a * dt + (useGravity ? gravity * dt : Vector3.zero);
			v += gain + impulse;
			w += aa * dt + ai;
			drift = gain * 0.5f;
			v *= Mathf.Max(0f, 1f - drag * dt);
			w *= Mathf.Max(0f, 1f - angularDrag * dt);
			RigidbodyConstraints c = constraints;
			if (c != RigidbodyConstraints.None) {
				v = Freeze(v, c); drift = Freeze(drift, c);
				w = new Vector3((c & RigidbodyConstraints.FreezeRotationX) != 0 ? 0f : w.x, (c & RigidbodyConstraints.FreezeRotationY) != 0 ? 0f : w.y, (c & RigidbodyConstraints.FreezeRotationZ) != 0 ? 0f : w.z);
			}
		}

		static Vector3 Freeze(Vector3 v, RigidbodyConstraints c) {
			return new Vector3((c & RigidbodyConstraints.FreezePositionX) != 0 ? 0f : v.x, (c & RigidbodyConstraints.FreezePositionY) != 0 ? 0f : v.y, (c & RigidbodyConstraints.FreezePositionZ) != 0 ? 0f : v.z);
		}

		/// <summary>Moves the body for h seconds at the step's mean velocity, so a free flight follows the exact parabola.</summary>
		internal void Move(float h) {
			if (isKinematic || sleeping) return;
			transform.position += (v - drift) * h;
			float angle = w.magnitude * h * Mathf.Rad2Deg;
			if (angle > 1e-4f) transform.rotation = Quaternion.AngleAxis(angle, w.normalized) * transform.rotation;
		}

		internal void Push(Vector3 d) { transform.position += d; }
		internal void ChangeVelocity(Vector3 d) { v += d; drift = Vector3.zero; }
	}
}
