// Stand-in for Unity's rendering components (Unity engine): nothing is drawn; the components keep what the code sets.
namespace UnityEngine {

	public class Renderer : Component {
		public bool enabled { get; set; } = true;
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component { }

	public class Camera : Behaviour {
		public static Camera main { get { return FindObjectOfType<Camera>(); } }
	}
}
