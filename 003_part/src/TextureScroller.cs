/*
 * Each frame writes the current offset and the scales to the main texture, then advances the
 * offset by speed, wrapping any component that passes 1.
 */
using System;
using UnityEngine;

[Serializable]
public class TextureScroller : MonoBehaviour
{
	private Vector2 offset;

	public Vector2 scales;

	private Vector2 sizeAngles;

	public Vector2 speed;

	private Vector2 Angles;

	private float orginal_pos_y;

	public TextureScroller()
	{
	}

	public virtual void Start()
	{
		this.orginal_pos_y = this.transform.position.y;
		this.Angles.x = UnityEngine.Random.Range(0f, 100f);
		this.Angles.y = UnityEngine.Random.Range(0f, 100f);
	}

	public virtual void Update()
	{
		this.renderer.material.mainTextureOffset = this.offset;
		// scales is public and applied every frame, so changes made in the inspector take effect
		// while the game runs.
		this.renderer.material.mainTextureScale = this.scales;
		this.offset = this.offset + this.speed;
		// With a speed of 0.3, the offset runs 0.3, 0.6, 0.9, 1.2, which wraps to 0.2.
		if (this.offset.x > 1f)
		{
			this.offset.x = this.offset.x - 1f;
		}
		if (this.offset.y > 1f)
		{
			this.offset.y = this.offset.y - 1f;
		}
		this.Angles.x = this.Angles.x + 0.00132432f;
		this.Angles.y = this.Angles.y + 0.002656f;
	}
}
