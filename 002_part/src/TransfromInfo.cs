/*
 * Set, run from the context menu, copies the world position and rotation of t into the two
 * serialized fields; t must be assigned.
 */
using UnityEngine;

[AddComponentMenu("XNA/TransfromInfo")]
public class TransfromInfo : MonoBehaviour {
	public Transform t;
	public Vector3 globalPos = Vector3.zero;
	public Quaternion globalRot = Quaternion.identity;
	
	[ContextMenu("Set")]
	public void Set()
	{
		globalPos = t.position;
		globalRot = t.rotation;
	}
}
