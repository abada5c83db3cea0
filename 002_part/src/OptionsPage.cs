/*
 * Toggles three saved 0/1 settings when their buttons are pressed, and refreshes their labels.
 * HandleOptions flips the chosen setting and then calls UpdateButtons, which also runs at start.
 */
using UnityEngine;

public class OptionsPage : MonoBehaviour {
	public TextMesh ClockText;
	public TextMesh SoundText;
	public TextMesh CameraText;

	
	void Start () {
		UpdateButtons();
	}
	
	void HandleOptions (Buttons button_id) {
		if(button_id == Buttons.OptionClock) {
			// 1 - x swaps 0 and 1. UpdateButtons only matches 0 and 1, so any other value leaves
			// the label unchanged.
			SaveGame.ClockType = 1 - SaveGame.ClockType;
		}
		
		if(button_id == Buttons.OptionSound) {
			SaveGame.BubblesSound= 1 - SaveGame.BubblesSound;
		}
		if(button_id == Buttons.OptionCamera) {
			SaveGame.CameraType = 1 - SaveGame.CameraType;

		}
		UpdateButtons();
	} 
	
	void UpdateButtons () {
		if(SaveGame.ClockType == 0) {
			ClockText.text = "12h";
		}
		
		if(SaveGame.ClockType == 1) {
			ClockText.text = "24h";
		}
		
		if(SaveGame.BubblesSound == 0) {
			SoundText.text = "ON";	
		}
		
		if(SaveGame.BubblesSound == 1) {
			SoundText.text = "OFF";	
		}
		
		if(SaveGame.CameraType == 0) {
			CameraText.text = "Follow";	
		}
		
		if(SaveGame.CameraType == 1) {
			CameraText.text = "Static";	
		}
		
	}
}
