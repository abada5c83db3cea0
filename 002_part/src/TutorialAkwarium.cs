/*
 * When bought, sets tutorial preferences including Standby Text 4, adds one point and plays the
 * attached animation.
 */
using UnityEngine;

public class TutorialAkwarium : MonoBehaviour {
	

	
	public void OnShopEventBuy() {
		PlayerPrefs.SetInt("AkwariumSelected",1);
		SaveGame.Points++;
		
		animation.Play();
		
		PlayerPrefs.SetInt("FirstTime",1);		
		PlayerPrefs.SetInt("Standby Text", 4);			
	}
	
	public void OnWodaWlana()
	{

	}
	
}
