/*
 * Plays a one-off squash-and-bounce scale animation on the object, then removes itself. Awake
 * records the starting scale and arms a short removal countdown. A PopUp call shrinks the object
 * and starts a longer countdown and a wobble. Update animates x and y scale each frame, then
 * restores the recorded scale before destroying the component.
 */
using System;
using UnityEngine;

[Serializable]
public class ArcadePopup : MonoBehaviour
{
	private int kill_me_timer;

	private int popup_me_timer;

	private float size;

	private float amp;

	private Vector3 orginal;

	private float angle;

	public ArcadePopup()
	{
	}

	public virtual void Awake()
	{
		// If PopUp is not called within three frames, the scale is restored and the component
		// destroys itself.
		kill_me_timer = 3;
		orginal = this.transform.localScale;
		return;
	}

	public virtual void PopUp()
	{
		// The removal countdown (200 frames) outlasts the wobble (180 frames), so the wobble
		// finishes before the scale is reset.
		kill_me_timer = 200;
		popup_me_timer = 180;
		this.amp = 1f;
		this.angle = 0f;
		float single = 0.01f;
		Vector3 vector3 = this.transform.localScale;
		vector3.x = single;
		this.transform.localScale = vector3;
		single = 0.01f;
		Vector3 vector31 = this.transform.localScale;
		vector31.y = single;
		this.transform.localScale = vector31;
		return;
	}

	public virtual void Update()
	{
		if (this.kill_me_timer > 0)
		{
			checked
			{
				this.kill_me_timer--;
				if (this.kill_me_timer == 0)
				{
					this.transform.localScale = this.orginal;
					// Only this component is destroyed, not its GameObject.
					UnityEngine.Object.Destroy(this);
				}
			}
		}
		if (this.popup_me_timer > 0)
		{
			checked
			{
				this.popup_me_timer--;
				// The sine wobble's amplitude decays 8% per frame. On the first frame, size 0 plus
				// sin(0) gives 0, which is clamped to 0.01. On the second frame, 0.3 + sin(6)*0.92
				// gives about 0.04.
				float size = this.size + Mathf.Sin(this.angle * 3f) * this.amp;
				this.amp = Mathf.Lerp(this.amp, 0f, 0.08f);
				this.size = Mathf.Lerp(this.size, 1f, 0.3f);
				size = Mathf.Clamp(size, 0.01f, 2f);
				this.angle += 2f;
				float single = this.orginal.x * size;
				Vector3 vector3 = this.transform.localScale;
				vector3.x = single;
				this.transform.localScale = vector3;
				single = this.orginal.y * size;
				Vector3 vector31 = this.transform.localScale;
				vector31.y = single;
				this.transform.localScale = vector31;
			}
		}
		return;
	}
}
