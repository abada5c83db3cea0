/*
 * Scrolls the material's "_Swiatlo" texture offset diagonally, x twice as fast as y, wrapping each
 * component back below 1.
 */
using System;
using UnityEngine;

[Serializable]
public class ShiftSwiatla : MonoBehaviour
{
	private Vector2 offset;

	private Vector2 scales;

	private Vector2 sizeAngles;

	public ShiftSwiatla()
	{
	}

	public virtual void Update()
	{
		// The offset is applied before it advances, so the first frame uses zero.
		this.renderer.material.SetTextureOffset("_Swiatlo", this.offset);
		this.offset.x = this.offset.x + 0.002f;
		this.offset.y = this.offset.y + 0.001f;
		if (this.offset.x > 1f)
		{
			this.offset.x = this.offset.x - 1f;
		}
		if (this.offset.y > 1f)
		{
			this.offset.y = this.offset.y - 1f;
		}
	}
}
