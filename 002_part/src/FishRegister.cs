/*
 * Keeps a scene-wide list of FishAI objects and answers which other fish is closest to a point;
 * entries are only ever added.
 */
using UnityEngine;
using System.Collections.Generic;

public class FishRegister : MonoBehaviour 
{
	public static FishRegister instance;
	
	// LISTA RYB
	List<FishAI> register = new List<FishAI> ();

	#region Awake()
	/// <summary>
	/// The last Awake wins: a second instance only logs, then replaces instance.
	/// </summary>
	void Awake ()
	{
		if (instance != null)
		{
			Debug.Log("Error:  Already an instance of a manager.  Should only be one", this);
		}
		instance = this;
	}
	#endregion
		
	#region RegisterFish()
	public void RegisterFish (FishAI new_fish)
	{
		register.Add(new_fish);
	}
	#endregion
	
	#region GetNearestFishPosition()
	/// <summary>
	/// Linear scan. Fish closer than 0.2 are skipped, so a fish asking about its own position does
	/// not find itself. Vector3.zero is returned when no other fish is registered beyond that
	/// distance.
	/// </summary>
	public Vector3 GetNearestFishPosition (Vector3 my_pos) 
	{
		float nearest_distance = 10000000f;
		Vector3 result=Vector3.zero;
		for (int i=0;i!=register.Count;i++)
		{
			float current_distance = Vector3.Distance(register[i].transform.position,my_pos);
			if (current_distance > 0.2f && current_distance < nearest_distance)
			{
				nearest_distance = current_distance;
				result = register[i].transform.position;
			}
		}
		return result;
	}
	#endregion
}
