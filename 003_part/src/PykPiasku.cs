/*
 * Turns a downward mouse drag that starts on layer-10 geometry into a sand burst. A press that
 * hits the layer stores the world hit point and the screen y. On release, a drag of more than 40
 * pixels downward sets both emitters' upward velocity from the drag length and emits them at the
 * stored point.
 */
using System;
using UnityEngine;

[Serializable]
public class PykPiasku : MonoBehaviour
{
	public ParticleEmitter p1;

	public ParticleEmitter p2;

	private bool pyk;

	private Vector3 pyk_pos;

	private float pyk_screen_pos;

	private float last_goto_hideplace;

	public PykPiasku()
	{
	}

	public virtual void Awake()
	{
		this.pyk = false;
		this.last_goto_hideplace = Time.time;
	}

	public virtual void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit raycastHit;
			// Mask 1024 selects layer 10 only, up to 1000 units away.
			if (Physics.Raycast(ray, out raycastHit, 1000f, 1024))
			{
				this.pyk = true;
				this.pyk_pos = raycastHit.point;
				this.pyk_screen_pos = Input.mousePosition.y;
			}
		}
		if (Input.GetMouseButtonUp(0) && this.pyk)
		{
			float single = 0f;
			this.pyk = false;
			single = this.pyk_screen_pos - Input.mousePosition.y;
			if (single < -40f)
			{
				// A 41-pixel drag gives about 3.8, and a 100-pixel drag gives (70/120+0.1)*20,
				// about 13.7. Drags of 114 pixels or more reach the 16 cap.
				single = -(single + 30f) / 120f;
				single = (Mathf.Clamp01(single) + 0.1f) * 20f;
				single = Mathf.Clamp(single, 0f, 16f);
				this.p1.transform.position = this.pyk_pos;
				Vector3 vector3 = this.p1.worldVelocity;
				vector3.y = single;
				this.p1.worldVelocity = vector3;
				this.p1.Emit();
				Vector3 vector31 = this.p2.worldVelocity;
				vector31.y = single;
				this.p2.worldVelocity = vector31;
				this.p2.transform.position = this.pyk_pos;
				this.p2.Emit();
				if (Time.time - this.last_goto_hideplace > 10f)
				{
					this.last_goto_hideplace = Time.time;
				}
			}
		}
		return;
	}
}
