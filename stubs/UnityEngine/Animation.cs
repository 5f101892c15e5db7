// Stand-in for Unity's animation components (Unity engine).
namespace UnityEngine {

	public class Animation : Behaviour { }

	public class ParticleSystem : Component { }
}
