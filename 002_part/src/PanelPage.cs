/*
 * Main panel. While its MenuPage is active, it decides every frame which buttons and highlights
 * are visible, using save data, PlayerPrefs and GameMenu modes. Later rules in ActiveUpdate
 * override earlier ones, so move mode and demo mode hide buttons enabled above them. onWlot
 * refreshes new items and shows the new-items popup if any are queued. It shows the next-item
 * popup at most once after Awake, and records whether purchases are possible; ActiveUpdate reads
 * that on later frames.
 */
using UnityEngine;

public class PanelPage : MonoBehaviour {
	
	public GameObject ShopButton;
	public FastGUITextureC NewItemMarker;
	public GameObject IAPButton, MoveButton, ThemesButton, FoodButton, BuyFullButton, CreditsButton;
	private GUIIconSwitcher food_icon;
	public GameObject MoveSelected, FoodSelected;
	
	public GameObject NewItemsPopup, NextItemPopup;
	
	/// <summary>
	/// Cleared the first time onWlot reaches the next-item branch, so that popup is offered only
	/// once.
	/// </summary>
	private bool first_time;
	/// <summary>
	/// Set by onWlot when there is no network or payments are unavailable; it forces the purchase
	/// count to zero.
	/// </summary>
	private bool no_IAP;
	
	private MenuPage menu_page;
	
	void Awake() {
		first_time = true;
	}
	
	void Start () {
		menu_page = gameObject.GetComponent<MenuPage>();
		food_icon = (GUIIconSwitcher)FoodButton.GetComponent(typeof(GUIIconSwitcher));
		
		no_IAP = false;
	}
	
	void Update () {
		if(menu_page.Aktywne) {
			ActiveUpdate();	
		}
	}
	
	public void ActiveUpdate () {
		// With no movable items, move mode is also switched off, so the highlight below stays
		// hidden.
		if(SaveGame.MoveableItem > 0) {
			MoveButton.SetActiveRecursively(true);
		}
		else {
			MoveButton.SetActiveRecursively(false);
			GameMenu.instance.MoveItemsMode = false;
		}
		
		if(GameMenu.instance.MoveItemsMode) {
			MoveSelected.SetActiveRecursively(true);
		}
		else {
			MoveSelected.SetActiveRecursively(false);
		}
	
		food_icon.IconID = SaveGame.FoodColor;
		
		if(PlayerPrefs.GetInt("NewItem", 0) == 1) {
			// Sin scaled into 0..1 makes the marker pulse, with a period of about 2.1 seconds.
			NewItemMarker.UpdateColors(Mathf.Sin(Time.time*3.0f)/2.0f + 0.5f);
		}	
		else {
			NewItemMarker.UpdateColors(0.0f);	
		}
		
		// Counts the listed purchase keys still at 0; the IAP button hides when the count is zero.
		int iap = 0;
		
		if(PlayerPrefs.GetInt("IAP Item_0", 0) == 0) iap++;
		if(PlayerPrefs.GetInt("IAP Item_1", 0) == 0) iap++;
		if(PlayerPrefs.GetInt("IAP Item_2", 0) == 0) iap++;
		if(PlayerPrefs.GetInt("IAP Item_3", 0) == 0) iap++;
		if(PlayerPrefs.GetInt("IAP Item_4", 0) == 0) iap++;
		if(PlayerPrefs.GetInt("IAP Item_5", 0) == 0) iap++;
		if(PlayerPrefs.GetInt("IAP Item_7", 0) == 0) iap++;
		if(PlayerPrefs.GetInt("IAP Item_8", 0) == 0) iap++;

		if(PlayerPrefs.GetInt("IAP Pack01", 0) == 0) iap++;
		
		if(no_IAP)
			iap = 0;
		
		// The button is also hidden below 2 points and in demo mode.
		if(iap == 0 || SaveGame.Points < 2 || PlayerPrefs.GetInt("Demo") == 1) {
			IAPButton.SetActiveRecursively(false);
		}
		else {
			IAPButton.SetActiveRecursively(true);
		}
		
		// On theme 0, the shop shows and the themes and food buttons follow their flags. On any
		// other theme, shop and food hide and themes stays visible.
		if(SaveGame.SelectedTheme == 0) {
			ShopButton.SetActiveRecursively(true);	
			
			
			if(PlayerPrefs.GetInt("Theme Enabled", 0) == 1) {
				ThemesButton.SetActiveRecursively(true);	
			}
			else {
				ThemesButton.SetActiveRecursively(false);		
			}	
			
			if(PlayerPrefs.GetInt("JedzenieSelected") == 1) {
				FoodButton.SetActiveRecursively(true);	
			}
			else {
				FoodButton.SetActiveRecursively(false);	
			}
		}
		else {
			ShopButton.SetActiveRecursively(false);	
			ThemesButton.SetActiveRecursively(true);
			FoodButton.SetActiveRecursively(false);		
		}
		
		if(GameMenu.instance.KarmienieMode) {
			FoodSelected.SetActiveRecursively(true);
		}
		else {
			FoodSelected.SetActiveRecursively(false);		
		}	
		
		// Move mode overrides the earlier visibility of the IAP, themes and shop buttons.
		if(GameMenu.instance.MoveItemsMode) {
			IAPButton.SetActiveRecursively(false);
			ThemesButton.SetActiveRecursively(false);
			ShopButton.SetActiveRecursively(false);
			CreditsButton.SetActiveRecursively(false);
		}
		else {
			CreditsButton.SetActiveRecursively(true);
		}
		
		// Demo mode overrides again: IAP and themes are hidden regardless, and the buy-full button
		// shows.
		if(PlayerPrefs.GetInt("Demo") == 1) {
			IAPButton.SetActiveRecursively(false);
			ThemesButton.SetActiveRecursively(false);
		
			BuyFullButton.SetActiveRecursively(true);
		}
		else {
			BuyFullButton.SetActiveRecursively(false);
		}
	}
	
	void onWlot() {
		// A non-zero theme hides both popups and returns early, which also skips the no_IAP
		// refresh at the end.
		if(SaveGame.SelectedTheme != 0) {
			NextItemPopup.SetActiveRecursively(false);	
			NewItemsPopup.SetActiveRecursively(false);
			return;
		}
		
		Shop.instance.UpdateNewItems();
		
		if(NewItemQueue.instance.GetItemsNo() > 0) {
			NewItemsPopup.SetActiveRecursively(true);
			NewItemsPopup.GetComponent<NewItemsPopup>().Show();
			GameMenu.instance.NewItemMode = true;
		}
		else {
			NewItemsPopup.SetActiveRecursively(false);	
			GameMenu.instance.NewItemMode = false;
		}
		
		// The next-item popup is skipped after the first time, below 2 points, or in demo mode
		// above 4900 points.
		if(!first_time || SaveGame.Points < 2 || (SaveGame.Points > 4900 && PlayerPrefs.GetInt("Demo") == 1)) {
			NextItemPopup.SetActiveRecursively(false);	
		}
		else {
			Item_Shop next_item = Shop.instance.getNextShopItem();
			Item_Shop prev_item = Shop.instance.getPrevShopItem();
			
			if(next_item != null) {
				NextItemPopup.SetActiveRecursively(true);	
				NextItemPopup.GetComponent<NextItemPopup>().SetItem(next_item, prev_item);
			}
			else {
				NextItemPopup.SetActiveRecursively(false);	
			}
				
			first_time = false;
			// NewItemMode is set even when next_item is null and no popup is shown.
			GameMenu.instance.NewItemMode = true;
		}
		
		// Reset and recomputed on every full entry, from reachability and StoreKit's
		// canMakePayments.
		no_IAP = false;
		if(iPhoneSettings.internetReachability == iPhoneNetworkReachability.NotReachable) {
			no_IAP = true;	
		}
		
		
		if(!StoreKitBinding.canMakePayments()) {
			no_IAP = true;	
		}
	}
}
