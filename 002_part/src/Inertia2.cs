/*
 * Eases val2 toward the SetValue target with an accumulating step. Each Update while the gap
 * exceeds 0.01, Acceleration grows by 0.001 toward the target, within MaxAcceleration, and is added
 * to Velocity, which moves val2, within MaxVelocity; GetValue returns val2.
 */
using UnityEngine;

public class Inertia2
{
	private float val1;
	private float val2;
    
	public float Velocity;
	public float MaxVelocity;
	public float Acceleration;
	public float MaxAcceleration;
	
	#region public
	public Inertia2 ()
	{
		MaxVelocity = 0.02f;
		MaxAcceleration = 0.01f;
	}

	public void Update ()
	{
		// Within 0.01 nothing changes and Acceleration keeps its value, so the next move starts
		// from the leftover step.
		if (Mathf.Abs(val1-val2)>0.01f)
		{
			if (val1 > val2)
			{
				Acceleration += 0.001f;
			}
			else
			{
				Acceleration -= 0.001f;
			}
			
			Acceleration = Mathf.Clamp(Acceleration, -MaxAcceleration, MaxAcceleration);
			Velocity += Acceleration;
			Velocity = Mathf.Clamp(Velocity, -MaxVelocity, MaxVelocity);
			val2 += Velocity;
		}
	}
	#endregion
		
	#region get/set
	public float GetValue()
	{
		return val2;
	}
	public void SetValue(float val)
	{
		val1 = val;
	}
	#endregion
}
