// Stand-in for Unity's rendering (Unity engine): nothing is drawn; renderers, materials, meshes and cameras keep what the code sets, and the camera's projection is real.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Material : Object {
		public Material(Material source) {
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
		}
		internal Material() { }
		internal Renderer owner;

		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
	}

	/// <summary>
	/// As in Unity, reading material or materials gives this renderer its own copies of the shared materials (once), so changing
	/// them leaves the assets alone. A new renderer has one blank material, as a scene's renderers have theirs.
	/// </summary>
	public class Renderer : Component {
		Material[] shared = { new Material { name = "Default-Material" } };

		public bool enabled { get; set; } = true;
		public bool castShadows { get; set; } = true;
		public bool receiveShadows { get; set; } = true;

		public Material sharedMaterial {
			get { return shared.Length > 0 ? shared[0] : null; }
			set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; }
		}
		public Material material {
			get { return shared.Length == 0 ? null : Own(0); }
			set { sharedMaterial = value; }
		}
		public Material[] materials {
			get { for (int i = 0; i < shared.Length; i++) Own(i); return (Material[])shared.Clone(); }
			set { shared = (Material[])(value ?? new Material[0]).Clone(); }
		}
		Material Own(int i) {
			Material m = shared[i];
			if (m == null || m.owner == this) return m;
			Material copy = new Material(m) { name = m.name + " (Instance)", owner = this };
			shared[i] = copy;
			return copy;
		}

		/// <summary>The world box of the mesh (or of a unit cube when there is none) through the object's placement.</summary>
		public Bounds bounds {
			get {
				MeshFilter f = GetComponent<MeshFilter>();
				Mesh mesh = f == null ? null : f.sharedMesh;
				Bounds local = mesh != null && mesh.vertices.Length > 0 ? mesh.bounds : new Bounds(Vector3.zero, Vector3.one);
				Vector3 c = local.center, e = local.extents;
				Bounds b = new Bounds(transform.TransformPoint(c), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
				return b;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { }

	public class Mesh : Object {
		Vector3[] verts = new Vector3[0];
		Vector3[] norms = new Vector3[0];
		List<int[]> subMeshes = new List<int[]> { new int[0] };

		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
		public Vector3[] normals { get { return (Vector3[])norms.Clone(); } set { norms = (Vector3[])value.Clone(); } }
		public int subMeshCount { get { return subMeshes.Count; } }
		public int[] GetTriangles(int submesh) { return (int[])subMeshes[submesh].Clone(); }
		public void SetTriangles(int[] triangles, int submesh) { subMeshes[submesh] = (int[])triangles.Clone(); }
		public Bounds bounds {
			get {
				if (verts.Length == 0) return new Bounds();
				Bounds b = new Bounds(verts[0], Vector3.zero);
				foreach (Vector3 v in verts) b.Encapsulate(v);
				return b;
			}
		}
		internal Mesh Copy() {
			return new Mesh { name = name + " Instance", verts = verts, norms = norms, subMeshes = new List<int[]>(subMeshes) };
		}
	}

	public class MeshFilter : Component {
		Mesh shared;
		bool own;
		public Mesh sharedMesh { get { return shared; } set { shared = value; own = false; } }
		/// <summary>As in Unity, this filter's own copy of the shared mesh, made on first use (a new empty mesh when there is none).</summary>
		public Mesh mesh {
			get {
				if (!own) { shared = shared == null ? new Mesh() : shared.Copy(); own = true; }
				return shared;
			}
			set { shared = value; own = true; }
		}
	}

	public class TextMesh : Component {
		public string text { get; set; } = string.Empty;
	}

	/// <summary>A camera on the 720 x 1280 screen (or its target texture) with a plain perspective or orthographic projection along its forward axis.</summary>
	public class Camera : Behaviour {
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0.02f);
		public RenderTexture targetTexture { get; set; }

		/// <summary>The enabled camera tagged MainCamera, else the first enabled camera; null when there is none.</summary>
		public static Camera main {
			get {
				Camera[] all = FindObjectsOfType<Camera>();
				foreach (Camera c in all) if (c.CompareTag("MainCamera")) return c;
				return all.Length > 0 ? all[0] : null;
			}
		}

		public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		public float aspect { get { return (float)pixelWidth / pixelHeight; } }

		float HalfHeight(float distance) { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance; }

		public Vector3 ViewportToWorldPoint(Vector3 p) {
			float h = HalfHeight(p.z), w = h * aspect;
			return transform.position + transform.rotation * new Vector3((p.x * 2f - 1f) * w, (p.y * 2f - 1f) * h, p.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z)); }

		/// <summary>Nothing is drawn: a target texture is cleared to the background colour.</summary>
		public void Render() { if (targetTexture != null) targetTexture.Fill(backgroundColor); }
	}

	public static class GeometryUtility {
		/// <summary>The camera's six frustum planes (left, right, bottom, top, near, far), normals pointing inside.</summary>
		public static Plane[] CalculateFrustumPlanes(Camera camera) {
			Transform t = camera.transform;
			Vector3 c = t.position, f = t.forward, r = t.right, u = t.up;
			Vector3 nearPoint = c + f * camera.nearClipPlane, farPoint = c + f * camera.farClipPlane;
			Plane[] p = new Plane[6];
			if (camera.orthographic) {
				float h = camera.orthographicSize, w = h * camera.aspect;
				p[0] = new Plane(r, c - r * w);
				p[1] = new Plane(-r, c + r * w);
				p[2] = new Plane(u, c - u * h);
				p[3] = new Plane(-u, c + u * h);
			} else {
				float ty = Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad), tx = ty * camera.aspect;
				p[0] = new Plane(r + f * tx, c);
				p[1] = new Plane(-r + f * tx, c);
				p[2] = new Plane(u + f * ty, c);
				p[3] = new Plane(-u + f * ty, c);
			}
			p[4] = new Plane(f, nearPoint);
			p[5] = new Plane(-f, farPoint);
			return p;
		}

		/// <summary>False when the box lies wholly outside one of the planes.</summary>
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds) {
			Vector3 c = bounds.center, e = bounds.extents;
			foreach (Plane p in planes) {
				Vector3 n = p.normal;
				float reach = Mathf.Abs(n.x) * e.x + Mathf.Abs(n.y) * e.y + Mathf.Abs(n.z) * e.z;
				if (p.GetDistanceToPoint(c) + reach < 0f) return false;
			}
			return true;
		}
	}

	public static class RenderSettings {
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static bool fog { get; set; }
		public static Color fogColor { get; set; } = Color.gray;
	}

	/// <summary>Plain state: playing or not; nothing is emitted.</summary>
	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Clear() { }
	}
}
