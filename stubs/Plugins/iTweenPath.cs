// Stand-in for the iTween path editor component (iTweenPath): a list of nodes.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour {
	public List<Vector3> nodes = new List<Vector3>();
	public int nodeCount { get { return nodes.Count; } }
}
