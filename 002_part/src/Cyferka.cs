/*
 * Picks a cell of a texture strip each frame by setting the material's x offset to cyferka × width
 * (3 × 0.099 = 0.297), with y fixed at offset_y.
 */
using UnityEngine;

public class Cyferka : MonoBehaviour
{
	// cyferka przeksztalcona na offset
	public int cyferka=0;
	public float offset_y=0.22f;
	public float width=0.099f;
	
	#region Update()
	void Update ()
	{
		float offset = cyferka * width;
		renderer.material.mainTextureOffset = new Vector2 (offset,offset_y);
	}
	#endregion
}
