/*
 * Keeps the catalogue of shop items and the GameObjects spawned for them, storing ownership and
 * "new" state in PlayerPrefs under keys of the form Item|<SaveID>| <field>. On start it respawns
 * owned items: either all of them, or in theme mode only Ryba items plus the theme prefab. BuyItem
 * toggles an item. Buying clears conflicting single-slot items, then spawns and tags the new
 * object, while buying an owned item removes it. Spawned objects learn what happened through
 * broadcast messages, and the remaining helpers answer queries about unlock thresholds, new-item
 * flags and selector categories.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Shop : MonoBehaviour {
	public Item_Shop[] Inventory;
	public Texture2D[] ThemesIcons;
	public string[] ThemeNames;
	public Texture2D[] IAPThemesIcons;
	/// <summary>
	/// Holds the spawned objects this shop still controls; the removal loops find them through the
	/// item_info component added on spawn.
	/// </summary>
	private ArrayList Itemy_w_akwarium;
	public GameObject Palec;
	/// <summary>
	/// Set in Awake; a later instance logs an error but still replaces it.
	/// </summary>
	public static Shop instance;
	
	private void Awake() {
		if (instance != null)
			Debug.Log("Error:  Already an instance of a manager.  Should only be one", this);
		instance = this;
		Itemy_w_akwarium = new ArrayList();
		// Reset to 0 here and set back to 1 only when an owned Jedzenie item is loaded or bought.
		PlayerPrefs.SetInt("JedzenieSelected", 0);
		
	}
	
	void Start () {
		SaveGame.MoveableItem = 0;
		
		// SelectedTheme is 1-based. A value of 0 or one out of range falls back to normal mode,
		// and a value of 2 loads ThemeNames[1].
		if(SaveGame.SelectedTheme > 0 && SaveGame.SelectedTheme <= ThemeNames.Length ) //Z temat motywami
		{
			LoadThemeGameModeItems();
			
			print(SaveGame.SelectedTheme);
			print("SaveGame.SelectedTheme = " + SaveGame.SelectedTheme);
			print("laduje themes " + ThemeNames[SaveGame.SelectedTheme - 1]);
			LoadThemeItems(ThemeNames[SaveGame.SelectedTheme - 1]);
		}
		else
			LoadNormalGameModeItems();
		
		// The SaveUpdated flag makes this migration of New flags run once per save.
		if(PlayerPrefs.GetInt("SaveUpdated") == 0)
		{
			UpdateSaveToNewVersion();	
			PlayerPrefs.SetInt("SaveUpdated", 1);
		}
		
		updateMoveableFlag();
	}
	
	void LoadNormalGameModeItems()
	{	
		foreach(Item_Shop i in Inventory)
		{
			// Only items whose Enabled key is 1 are respawned; a resource name that fails to load
			// is skipped.
			if(PlayerPrefs.GetInt("Item|" + i.SaveID + "| Enabled") == 1)
			{
				if(i.Typ == eTypPrzedmiotu.Jedzenie)
				{
					PlayerPrefs.SetInt("JedzenieSelected", 1);
				}
			
				GameObject new_item;
				Object obj = Resources.Load(i.ResourceName);
				if(obj != null)
				{
					new_item = (GameObject) Instantiate(obj);
					new_item.BroadcastMessage("CreatedFromSave", SendMessageOptions.DontRequireReceiver);
					new_item.BroadcastMessage("OnCreated", i.SaveID, SendMessageOptions.DontRequireReceiver);
					new_item.BroadcastMessage("SendItemID", i.SaveID, SendMessageOptions.DontRequireReceiver);
					new_item.BroadcastMessage("UpdateFoodColor", SendMessageOptions.DontRequireReceiver);
					
					
					// A saved override replaces only the x coordinate, so y and z stay where the
					// prefab placed them.
					if(PlayerPrefs.HasKey("OverridePos_" + i.SaveID.ToString()))
					{
						Vector3 v = new_item.transform.position;
						v.x = PlayerPrefs.GetFloat("OverridePos_" + i.SaveID.ToString());
						new_item.transform.position = v;
					}									
					
					item_info item;
					// The item_info tag carries SaveID and Typ so that BuyItem and
					// destroyTypeInstance can later find and remove this object.
					item = (item_info) new_item.AddComponent(typeof(item_info));
					item.save_id = i.SaveID;
					item.Typ = i.Typ;

					Itemy_w_akwarium.Add(new_item);
				}
			}
		}
		// Palec is spawned whenever the item with SaveID 80 is owned, whether or not that item's
		// own resource loaded.
		if(PlayerPrefs.GetInt("Item|80| Enabled") == 1)
		{			
			Instantiate(Palec);
		}
	}
	
	void LoadThemeItems(string theme)
	{
		// The theme prefab path is "#themes/" plus the name; if nothing loads, no object is added.
		Object obj = Resources.Load("#themes/" + theme);
		GameObject new_item;
		if(obj)
		{
			
			
			new_item = (GameObject) Instantiate(obj);
			new_item.BroadcastMessage("CreatedFromSave", SendMessageOptions.DontRequireReceiver);
		
			
			Itemy_w_akwarium.Add(new_item);
			
		}
	}
	
	void LoadThemeGameModeItems()
	{	
		foreach(Item_Shop i in Inventory)
		{
			// Theme mode respawns only owned Ryba items and gives them no item_info, so the
			// removal loops in BuyItem and destroyTypeInstance never match them.
			if(PlayerPrefs.GetInt("Item|" + i.SaveID + "| Enabled") == 1 && i.Typ == eTypPrzedmiotu.Ryba)
			{
				
				GameObject new_item;
				Object obj = Resources.Load(i.ResourceName);
				if(obj != null)
				{
					new_item = (GameObject) Instantiate(obj);
					new_item.BroadcastMessage("CreatedFromSave", SendMessageOptions.DontRequireReceiver);
					new_item.BroadcastMessage("OnCreated", i.SaveID, SendMessageOptions.DontRequireReceiver);
					
					Itemy_w_akwarium.Add(new_item);
				}
			}
		}
		// Unlike normal mode, Palec is always spawned here.
		Instantiate(Palec);
	}
	
	public void updateMoveableFlag()
	{
	}
	
	public bool isBought(int save_id)
	{
		if(PlayerPrefs.GetInt("Item|" + save_id + "| Enabled") == 1)
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Linear search that returns the first item with that SaveID, or null if none matches.
	/// </summary>
	public Item_Shop getShopItemByID(int save_id)
	{
		foreach(Item_Shop i in Inventory)
		{
			if(i.SaveID == save_id)
				return i;
		}
		return null;
	}
	
	/// <summary>
	/// Toggles ownership: an unowned item is bought and spawned, and an owned one is removed unless
	/// isUnselectable. Unknown IDs, and non-demo items while Demo is 1, return with no change.
	/// </summary>
	public void BuyItem(int save_id)
	{
		Item_Shop item = getShopItemByID(save_id);
		if(item == null)
			return;
		
		if(PlayerPrefs.GetInt("Demo") == 1 && !item.isDemoVersion)
			return;
		
		if(!isBought(save_id))
		{
			// Clears objects in the same exclusive slot before the new object exists, so the loop
			// cannot match the new one.
			destroyTypeInstance(item);
			PlayerPrefs.SetInt("Item|" + item.SaveID + "| Enabled", 1);
			// Records the point total at the moment of purchase alongside the Enabled flag.
			PlayerPrefs.SetInt("Item|" + item.SaveID + "| BuyPoints", SaveGame.Points);
			
			GameObject new_item;
			Object obj = Resources.Load(item.ResourceName);
			if(obj != null)
			{
				
				new_item = (GameObject) Instantiate(obj);
				item_info info;
				info = (item_info) new_item.AddComponent(typeof(item_info));
				info.save_id = item.SaveID;
				info.Typ = item.Typ;
				Itemy_w_akwarium.Add(new_item);
				AkcjeUzytkownika.instance.NowyPrzedmiot = true;

				
				
				// Achievement checks run as a coroutine, so their 0.2 s pauses do not hold up the
				// rest of the purchase.
				StartCoroutine(handleShopAchievements(item));
					
				
				new_item.BroadcastMessage("StartWpadania",SendMessageOptions.DontRequireReceiver);
				new_item.SendMessage("PopUp", SendMessageOptions.DontRequireReceiver);
				new_item.BroadcastMessage("OnShopEventBuy", SendMessageOptions.DontRequireReceiver);
				new_item.BroadcastMessage("UpdateFoodColor", SendMessageOptions.DontRequireReceiver);
				new_item.BroadcastMessage("SendItemID", item.SaveID, SendMessageOptions.DontRequireReceiver);
				
				RunNewItem(new_item, item.SaveID);
				
				// Promotes any items flagged New=1 to 2 and clears NewItem.
				OnLeave();
				
				if(item.Typ == eTypPrzedmiotu.Jedzenie)
				{
					PlayerPrefs.SetInt("JedzenieSelected", 1);
				}
				
				if(item.SaveID == 80)
				{						
					Instantiate(Palec);
				}
				
			}
		}
		else if(!item.isUnselectable)
		{
			// Iterates backward so RemoveAt does not shift entries not yet visited. Every object
			// tagged with this SaveID is removed and Enabled is cleared.
			for(int i = Itemy_w_akwarium.Count-1; i >= 0; i--)
			{
			GameObject o = (GameObject) Itemy_w_akwarium[i];
			item_info ii = (item_info) o.GetComponent(typeof(item_info));
			if(ii != null && item.SaveID == ii.save_id)
			{
				print("wywwalamyy");
				
				o.BroadcastMessage("OnShopEventSell", SendMessageOptions.DontRequireReceiver);
				Destroy(o);
				Itemy_w_akwarium.RemoveAt(i);
				PlayerPrefs.SetInt("Item|" + item.SaveID + "| Enabled", 0);
					
					if(item.Typ == eTypPrzedmiotu.Jedzenie)
					{
						PlayerPrefs.SetInt("JedzenieSelected", 0);
					}
				}
			}
		}
		
		updateMoveableFlag();
	}
	
	IEnumerator RunNewItem(GameObject new_item, int save_id)
	{
		yield return new WaitForSeconds(0.1f);
		new_item.BroadcastMessage("OnShopEventBuy", SendMessageOptions.DontRequireReceiver);
		new_item.BroadcastMessage("OnCreated", save_id, SendMessageOptions.DontRequireReceiver);
	}
	
	
	/// <summary>
	/// Frees the slot a new item will occupy. Tlo, Piasek, Zegar and Jedzenie each keep at most one
	/// tagged object, while Ornament and Driftwood share one slot, so buying an Ornament removes
	/// any tagged Ornament or Driftwood. Other types skip the loop and can coexist.
	/// </summary>
	void destroyTypeInstance(Item_Shop shopItem)
	{
		eTypPrzedmiotu kolidujacy_typ = shopItem.Typ;
		if(shopItem.Typ == eTypPrzedmiotu.Driftwood)
			kolidujacy_typ = eTypPrzedmiotu.Ornament;
		if(shopItem.Typ ==  eTypPrzedmiotu.Ornament)
			kolidujacy_typ = eTypPrzedmiotu.Driftwood;
		
		if(shopItem.Typ == eTypPrzedmiotu.Tlo || 
			shopItem.Typ == eTypPrzedmiotu.Piasek ||
			shopItem.Typ == eTypPrzedmiotu.Ornament || 
			shopItem.Typ == eTypPrzedmiotu.Zegar || 
			shopItem.Typ == eTypPrzedmiotu.Jedzenie ||
			shopItem.Typ == eTypPrzedmiotu.Driftwood)
		{
			for(int i = Itemy_w_akwarium.Count-1; i >= 0; i--)
			{
				GameObject o = (GameObject) Itemy_w_akwarium[i];
				item_info ii = (item_info) o.GetComponent(typeof(item_info));
				if(ii != null && (ii.Typ == shopItem.Typ || ii.Typ == kolidujacy_typ))
				{
					o.BroadcastMessage("OnShopEventSell", SendMessageOptions.DontRequireReceiver);
					Destroy(o);
					Itemy_w_akwarium.RemoveAt(i);
					// Ownership of each removed item is revoked so it does not respawn on the next
					// start.
					PlayerPrefs.SetInt("Item|" + ii.save_id + "| Enabled", 0);
				}
			}
		}
		
	}
	
	/// <summary>
	/// Returns the item with the smallest unlock threshold strictly above the current points, the
	/// first one on ties, or null. For example, with points at 10 and thresholds of 5, 20 and 15,
	/// it returns the 15 item. Thresholds of 5000000 or more are never chosen.
	/// </summary>
	public Item_Shop getNextShopItem()
	{
		int min = 5000000;
		Item_Shop min_item = null;
		
		int points = SaveGame.Points;
		
		foreach(Item_Shop i in Inventory)
		{
			if(i.WarunekPojawienia > points)
			{
				if(i.WarunekPojawienia < min)
				{
					min = i.WarunekPojawienia;
					min_item = i;
				}
			}
		}
		
		return min_item;
	}
	
	/// <summary>
	/// Returns the item with the largest threshold below the next item's, or null when there is no
	/// next item. For example, with next at 15 and thresholds of 5 and 10, it returns the 10 item.
	/// A threshold of 0 never qualifies because prev_pun starts at 0.
	/// </summary>
	public Item_Shop getPrevShopItem()
	{
		Item_Shop next = getNextShopItem();
		Item_Shop prev = null;
		
		if(next)
		{
			int next_pun = next.WarunekPojawienia;
			int prev_pun = 0;
			
			foreach(Item_Shop i in Inventory)
			{
				if(i.WarunekPojawienia < next_pun)
				{
					if(i.WarunekPojawienia > prev_pun)
					{
						prev_pun = i.WarunekPojawienia;
						prev = i;
					}
				}
			}
		}
		return prev;
	}
	
	/// <summary>
	/// New flag states: 0 means not yet announced, 1 newly unlocked, 2 acknowledged. Items that
	/// reach their threshold move from 0 to 1 and are queued, and NewItem ends as 1 if any item is
	/// still at 1.
	/// </summary>
	public void UpdateNewItems()
	{
		PlayerPrefs.SetInt("NewItem", 0);
		foreach(Item_Shop i in Inventory)
		{
			if(PlayerPrefs.GetInt("Item|" + i.SaveID + "| New") == 0 && SaveGame.Points >= i.WarunekPojawienia)
			{
				PlayerPrefs.SetInt("Item|" + i.SaveID + "| New", 1);
				NewItemQueue.instance.AddItem(i);
			}
			if(PlayerPrefs.GetInt("Item|" + i.SaveID + "| New") == 1)
				PlayerPrefs.SetInt("NewItem", 1);
		}
	}
	
	/// <summary>
	/// Marks items an existing save has already reached as acknowledged (2) so they are not
	/// announced as new; a save with zero points is left unchanged.
	/// </summary>
	void UpdateSaveToNewVersion()
	{
		foreach(Item_Shop i in Inventory)
		{
			if(PlayerPrefs.GetInt("Item|" + i.SaveID + "| New") == 0 && SaveGame.Points >= i.WarunekPojawienia && SaveGame.Points > 0)
			{
				PlayerPrefs.SetInt("Item|" + i.SaveID + "| New", 2);
			}
		}
		
	}
	
	public void OnLeave()
	{
		foreach(Item_Shop i in Inventory)
		{
			if(PlayerPrefs.GetInt("Item|" + i.SaveID + "| New") == 1)
				PlayerPrefs.SetInt("Item|" + i.SaveID + "| New", 2);
		}
		PlayerPrefs.SetInt("NewItem", 0);
	}
	
	/// <summary>
	/// Maps a selector category, passed as an int, to the item types it covers; Rybie covers five
	/// types, and any other combination returns false.
	/// </summary>
	public bool isThisType(int typ, Item_Shop item)
	{
		if(typ == (int)eKategorieSelectora.Backdrop && item.Typ == eTypPrzedmiotu.Tlo)
			return true;
		if(typ == (int)eKategorieSelectora.Kamienie && (item.Typ == eTypPrzedmiotu.Kamien || item.Typ == eTypPrzedmiotu.Piasek))
			return true;
		if(typ == (int)eKategorieSelectora.Rybie && (item.Typ == eTypPrzedmiotu.Akwarium || item.Typ == eTypPrzedmiotu.Babelki || item.Typ == eTypPrzedmiotu.Jedzenie || item.Typ == eTypPrzedmiotu.Ryba || item.Typ == eTypPrzedmiotu.Themes))
			return true;
		if(typ == (int)eKategorieSelectora.Zegary && item.Typ == eTypPrzedmiotu.Zegar)
			return true;
		if(typ == (int)eKategorieSelectora.Rosliny && item.Typ == eTypPrzedmiotu.Roslina)
			return true;
		if(typ == (int)eKategorieSelectora.Driftwood && item.Typ == eTypPrzedmiotu.Driftwood)
			return true;
		if(typ == (int)eKategorieSelectora.Wraki && item.Typ == eTypPrzedmiotu.Ornament)
			return true;
			
		return false;
	}
	
	/// <summary>
	/// Records this purchase, then re-checks each fixed set of purchased SaveIDs. Every complete
	/// set writes an unlock command to OFCommand, even if it was already written on an earlier
	/// purchase, and waits 0.2 s before the next check, so successive writes to that single key are
	/// spaced apart.
	/// </summary>
	IEnumerator handleShopAchievements(Item_Shop shopItem)
	{
		PlayerPrefs.SetInt("achiev_itme|" + shopItem.SaveID, 1);
		
		if(PlayerPrefs.GetInt("achiev_itme|51") == 1)
		{
			PlayerPrefs.SetString("OFCommand", "UnlockAchievement|" + 32813);
			
			yield return new WaitForSeconds(0.2f);
		}
		if(PlayerPrefs.GetInt("achiev_itme|21") == 1 && PlayerPrefs.GetInt("achiev_itme|22") == 1 && PlayerPrefs.GetInt("achiev_itme|23") == 1 && PlayerPrefs.GetInt("achiev_itme|24") == 1)
		{
			PlayerPrefs.SetString("OFCommand", "UnlockAchievement|" + 32843);
			yield return new WaitForSeconds(0.2f);
		}
		if( PlayerPrefs.GetInt("achiev_itme|13") == 1 && PlayerPrefs.GetInt("achiev_itme|62") == 1 && PlayerPrefs.GetInt("achiev_itme|63") == 1)
		{
			PlayerPrefs.SetString("OFCommand", "UnlockAchievement|" + 32853);
			yield return new WaitForSeconds(0.2f);
		}
		if(PlayerPrefs.GetInt("achiev_itme|41") == 1 && PlayerPrefs.GetInt("achiev_itme|42") == 1 && PlayerPrefs.GetInt("achiev_itme|43") == 1)
		{
			PlayerPrefs.SetString("OFCommand", "UnlockAchievement|" + 32863);
			yield return new WaitForSeconds(0.2f);
		}
		if(PlayerPrefs.GetInt("achiev_itme|81") == 1 && PlayerPrefs.GetInt("achiev_itme|82") == 1 && PlayerPrefs.GetInt("achiev_itme|83") == 1 && PlayerPrefs.GetInt("achiev_itme|84") == 1)
		{
			PlayerPrefs.SetString("OFCommand", "UnlockAchievement|" + 32873);
			yield return new WaitForSeconds(0.2f);
		}
		if(PlayerPrefs.GetInt("achiev_itme|31") == 1 && PlayerPrefs.GetInt("achiev_itme|32") == 1 && PlayerPrefs.GetInt("achiev_itme|33") == 1)
		{
			PlayerPrefs.SetString("OFCommand", "UnlockAchievement|" + 32883);
			yield return new WaitForSeconds(0.2f);
		}
	}
}
