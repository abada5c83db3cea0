/*
 * Turns GameMenu's photo camera on when entry starts and off when exit ends, printing debug
 * markers at each step.
 */
using UnityEngine;

public class PhotoShootPage : MonoBehaviour {
	void Start () {
		
	}
	
	void onWlotStart() {
		GameMenu.instance.PhotoCamera.enabled = true;
		print("1");
	}
	
	void onWlotEnd() {
		print("2");	
	}
	
	void onWylotEnd() {
		GameMenu.instance.PhotoCamera.enabled = false;
		print("3");
	}
}
