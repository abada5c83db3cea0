/*
 * Set, run from the component's context menu, copies the vertices and both UV sets of the filter's
 * shared mesh into serialized arrays; filter must be assigned.
 */
using UnityEngine;

[AddComponentMenu("XNA/MeshInfo")]
public class MeshInfo : MonoBehaviour {
	public Vector3[] Vertices;
	public Vector2[] UV1;
	public Vector2[] UV2;
	public MeshFilter filter;
	
	[ContextMenu("Set")]
	public void Set()
	{
		Vertices = filter.sharedMesh.vertices;
		UV1 = filter.sharedMesh.uv;
		UV2 = filter.sharedMesh.uv2;
	}
}
