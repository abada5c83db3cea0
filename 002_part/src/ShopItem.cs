/*
 * Sets a shop entry's status icon: 1 when bought, otherwise 0. In demo mode, an item not marked as
 * a demo item gets 2, which overrides the bought state.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour {
	[HideInInspector]
	public int save_id;
	public GUIIconSwitcher Status;
	public TextMesh Name;
	
	void Start () {
		UpdateIcon();
	}
	
	public void UpdateIcon () {
		bool demo_version = false;
		if(PlayerPrefs.GetInt("Demo") == 1) {
			Item_Shop shop_item = Shop.instance.getShopItemByID(save_id);
			if(!shop_item.isDemoVersion) {
				demo_version = true;	
			}
		}
		
		if(Shop.instance.isBought(save_id)) {
			Status.IconID = 1;
		}
		else {
			Status.IconID = 0;	
		}
		
		if(demo_version) {
			Status.IconID = 2;	
		}
	}
}
