/*
 * Theme list entry that stores an id and puts an icon texture on ThemeIcon's material.
 */
using UnityEngine;

public partial class ThemeItem : MonoBehaviour {
	public GameObject ThemeIcon;
	
	public int id;
	void Start () {
	
	}
	
	public void UpdateIcon(Texture2D icon) {
		ThemeIcon.renderer.material.SetTexture("_MainTex", icon);
	}
	
	public void UpdateID(int new_id) {
		id = new_id;	
	}
}
