/*
 * Turns a one-off impulse into a smooth rise and fall. SetValue loads val1, and each Update pulls
 * val2 5% toward it and decays val1 10% toward zero; with Speed 1, SetValue(1) then one Update
 * gives val2 0.05 and val1 0.9.
 */
using UnityEngine;

public class Inertia 
{
	public float val1=0;
	private float val2=0;
	public float Speed=1;
	
	#region public
	public Inertia ()
	{
		Speed=1f;
	}

	public void Update ()
	{
		val2 = Mathf.Lerp (val2, val1, 0.05f * Speed);
		val1 = Mathf.Lerp(val1,0,0.1f*Speed);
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
