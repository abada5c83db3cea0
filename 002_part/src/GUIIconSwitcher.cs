/*
 * Each frame, when IconID changes to a valid index, moves the sibling FastGUITextureC texture
 * window to that icon's start coordinate.
 */
using UnityEngine;

public class GUIIconSwitcher : MonoBehaviour {
	
	public Vector2[] IconsStartUV;
	
	FastGUITextureC GUI;
	
	public int IconID;
	int selected_id;

	// Use this for initialization
	void Start () {
		GUI = (FastGUITextureC)GetComponent(typeof(FastGUITextureC));
		// Starting at -1 makes the first valid IconID get applied.
		selected_id = -1;
	}
	
	// Update is called once per frame
	void Update () {
		if ( selected_id != IconID && GUI && IconID >= 0 && IconID < IconsStartUV.Length )
		{
			GUI.SetStartUV(IconsStartUV[IconID]);
			
			selected_id = IconID;
		}
	}
}
