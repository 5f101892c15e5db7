/*
 * Turns a mesh inside out once at startup, so its faces show from the other side. It flips every
 * normal and swaps two indices of each triangle in every submesh, which reverses the winding
 * order.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]

public class ReverseNormals : MonoBehaviour {


	void Start () {
		MeshFilter filter = (MeshFilter)this.GetComponent(typeof(MeshFilter));
		if (filter != null) {
			Mesh mesh = filter.mesh;
			
			Vector3[] normals = mesh.normals;
			for (int i = 0; i < normals.Length; i++)
				normals [i] = -normals [i];
			mesh.normals = normals;

			// Swapping the first two indices of each triple turns (a, b, c) into (b, a, c),
			// reversing the triangle's facing to match the negated normals.
			for (int m = 0; m < mesh.subMeshCount; m++) {
				int[] triangles = mesh.GetTriangles (m);
				for (int i = 0; i < triangles.Length; i += 3) {
					int temp = triangles [i];
					triangles [i] = triangles [i + 1];
					triangles [i + 1] = temp;
				}
				mesh.SetTriangles (triangles, m);
			}
		}
}
	
}
