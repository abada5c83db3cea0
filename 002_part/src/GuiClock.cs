/*
 * Stores the GUIClock preference as 1 when bought or loaded from a save, and as 0 when sold.
 */
using UnityEngine;

public class GuiClock : MonoBehaviour {
	
	void OnShopEventBuy () {
		print("xxx1");
		PlayerPrefs.SetInt("GUIClock",1);
	}
	
	void CreatedFromSave() {
		print("xxx2");
		PlayerPrefs.SetInt("GUIClock",1);
	}
	
	void OnShopEventSell() {
		print("xxx3");
		PlayerPrefs.SetInt("GUIClock",0);
	}
	
}
