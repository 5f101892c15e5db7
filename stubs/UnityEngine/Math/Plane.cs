// Stand-in for UnityEngine.Plane (Unity engine): plane as normal and distance, with Unity's semantics.
using System;

namespace UnityEngine {

	[Serializable]
	public struct Plane {
		Vector3 m_Normal;
		float m_Distance;

		public Plane(Vector3 inNormal, Vector3 inPoint) { m_Normal = inNormal.normalized; m_Distance = -Vector3.Dot(m_Normal, inPoint); }

		public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }

		public float GetDistanceToPoint(Vector3 p) { return Vector3.Dot(m_Normal, p) + m_Distance; }
		public override string ToString() { return "(normal:" + m_Normal + ", distance:" + Mathf.Fmt(m_Distance, "F1") + ")"; }
	}
}
