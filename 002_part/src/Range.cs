/*
 * Holds a minimum and a maximum set in the Inspector; Start and Update do nothing.
 */
using UnityEngine;

[System.Serializable]
public class Range : MonoBehaviour {
	
	public float MinValue;
	public float MaxValue;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
