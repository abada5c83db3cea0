/*
 * When bought, adds one point and sets the popup, standby-text and theme preferences.
 */
using UnityEngine;

public class TutorialRyba : MonoBehaviour {
	

	
	public void OnShopEventBuy() {
		PlayerPrefs.SetInt("AkwariumSelected",1);
		SaveGame.Points++;
		
		PlayerPrefs.SetInt("Popup",1);
		
		PlayerPrefs.SetInt("Standby Text", 2);
		PlayerPrefs.SetInt("Theme Enabled", 1);
	}
	
}
