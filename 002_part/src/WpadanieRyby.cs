/*
 * Plays the attached animation when the object receives OnShopEventBuy.
 */
using UnityEngine;

public class WpadanieRyby : MonoBehaviour {
	

	
	public void OnShopEventBuy() {
		animation.Play();
	}
	
}
