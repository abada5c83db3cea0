/*
 * Each frame sets the Eye's local x and y to the main camera's world offset from this object
 * divided by 160, so the eye leans toward the camera.
 */
using System;
using UnityEngine;

[Serializable]
public class EyeFollower : MonoBehaviour
{
	public GameObject Eye;

	public Vector3 delta;

	public EyeFollower()
	{
	}

	public virtual void Update()
	{
		GameObject eye = Camera.main.gameObject;
		if (eye)
		{
			this.delta = eye.transform.position - this.transform.position;
			// For example, a camera 80 units to the right gives a local x of 0.5.
			float single = this.delta.x / 160f;
			Vector3 vector3 = this.Eye.transform.localPosition;
			vector3.x = single;
			this.Eye.transform.localPosition = vector3;
			single = this.delta.y / 160f;
			Vector3 vector31 = this.Eye.transform.localPosition;
			vector31.y = single;
			this.Eye.transform.localPosition = vector31;
		}
	}
}
