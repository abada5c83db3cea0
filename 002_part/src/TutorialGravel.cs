/*
 * When bought, sets the Standby Text preference to 5.
 */
using UnityEngine;

public class TutorialGravel : MonoBehaviour {
	

	
	public void OnShopEventBuy() {
		PlayerPrefs.SetInt("Standby Text", 5);			
	}
	
	public void OnWodaWlana()
	{

	}
	
}
