// Stand-in for Unity's AnimationCurve (Unity engine).
using System;

namespace UnityEngine {

	/// <summary>A curve set in the inspector; nothing here reads its keys.</summary>
	[Serializable]
	public class AnimationCurve {
	}
}
