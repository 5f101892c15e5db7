// Stand-in for Unity's physics (Unity engine): a plain simulation of rigid bodies and colliders.
namespace UnityEngine {

	public class Rigidbody : Component { }

	public class Collider : Component { }

	public static class Physics {
		internal static void Simulate(float dt) { }
	}
}
