// Stand-in for Unity's audio (Unity engine): nothing is heard; the components keep what the code sets.
namespace UnityEngine {

	public class AudioSource : Behaviour { }
}
