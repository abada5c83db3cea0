/*
 * Plays every animation in AnimacjeWlotu when StartWpadania is invoked by name.
 */
using UnityEngine;

public class WjazdPiasku : MonoBehaviour {
	
	public Animation[] AnimacjeWlotu;

	// Use this for initialization
	void Awake () 
	{
	}
	
	void StartWpadania()
	{
		for ( int i = 0; i != AnimacjeWlotu.Length; ++i )
		{
			AnimacjeWlotu[i].Play();
		}
	}
}
