// Stand-in for the iTween path editor component (iTweenPath): a named list of nodes, found by name with GetPath.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour {
	static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

	public string pathName = string.Empty;
	public List<Vector3> nodes = new List<Vector3>();
	public int nodeCount { get { return nodes.Count; } }

	void OnEnable() { if (pathName.Length > 0) paths[pathName.ToLowerInvariant()] = this; }
	void OnDisable() { if (pathName.Length > 0 && paths.ContainsKey(pathName.ToLowerInvariant()) && paths[pathName.ToLowerInvariant()] == this) paths.Remove(pathName.ToLowerInvariant()); }

	/// <summary>The nodes of the enabled path of that name (any case), or null.</summary>
	public static Vector3[] GetPath(string requestedName) {
		iTweenPath p;
		if (requestedName != null && paths.TryGetValue(requestedName.ToLowerInvariant(), out p) && p != null) return p.nodes.ToArray();
		Debug.Log("No path with that name (" + requestedName + ") exists! Are you sure you wrote it correctly?");
		return null;
	}
}
