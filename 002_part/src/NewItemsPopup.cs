/*
 * Fades in a popup that names up to two newly unlocked shop items, plus a marker when more are
 * queued. Show takes two items from NewItemQueue, sets their names and type icons, and resets
 * three blend values to staggered negative starts. Update then raises each value by 0.015 per
 * frame until it reaches 1, and applies it as alpha to the `_Blend` colour.
 */
using UnityEngine;

public class NewItemsPopup : MonoBehaviour {
	private FastGUITextureC i1;
	private FastGUITextureC i2;
	private FastGUITextureC i3;
	
	public TextMesh item1;
	public TextMesh item2;
	public GUIIconSwitcher icon1;
	public GUIIconSwitcher icon2;
	public GameObject More;
	
	/// <summary>
	/// These start at 1, so nothing animates until Show resets them.
	/// </summary>
	private float blend1 = 1.0f, blend2 = 1.0f, blend3 = 1.0f;
	
	void Start() {
		i1 = icon1.gameObject.GetComponent<FastGUITextureC>();
		i2 = icon2.gameObject.GetComponent<FastGUITextureC>();
	}
	
	void Update() {
		if(blend1 < 1.0) {
			blend1 += 0.015f;
			i1.UpdateColors(blend1);
			Color c = Color.white;
			c.a = blend1;
			item1.renderer.material.SetColor("_Blend", c);
		}
		if(blend2 < 1.0) {
			blend2 += 0.015f;
			i2.UpdateColors(blend2);
			Color c = Color.white;
			c.a = blend2;
			item2.renderer.material.SetColor("_Blend", c);
		}
		if(blend3 < 1.0) {
			blend3 += 0.015f;
			Color c = Color.white;
			c.a = blend3;
			More.renderer.material.SetColor("_Blend", c);
		}
	}
	
	public void Show() {
		 int item_no = NewItemQueue.instance.GetItemsNo();
		
		// The starts are staggered, so alpha turns positive after about 34 frames for item 1, 67
		// for item 2 and 100 for the marker.
		blend1 = -0.5f;
		blend2 = -1.0f;
		blend3 = -1.5f;
		
		// Only two items are displayed, so the marker shows only when more than two are queued.
		if(item_no > 2) {
			More.SetActiveRecursively(true);	
		}
		else {
			More.SetActiveRecursively(false);	
		}
		
		
		Item_Shop i1 = NewItemQueue.instance.getItem();
		Item_Shop i2 = NewItemQueue.instance.getItem();
		// The queue is cleared after two reads, so entries past the second are not shown by this
		// popup.
		NewItemQueue.instance.clearItems();
		
		if(i1 != null) {
			item1.text = i1.Nazwa;	
			
			// Tests type indices 0 to 6; if several match, the highest index wins.
			for(int i = 0; i != 7; i++) {
				if(Shop.instance.isThisType(i, i1)) {
					icon1.IconID = i;	
				}	
			}
		}
		
		if(i2 != null) {
			item2.text = i2.Nazwa;	
			
			for(int i = 0; i != 7; i++) {
				if(Shop.instance.isThisType(i, i2)) {
					icon2.IconID = i;	
				}	
			}
		}
		else {
			// With no second item, its name and icon are hidden.
			item2.gameObject.SetActiveRecursively(false);
			icon2.gameObject.SetActiveRecursively(false);
		}
	}
}
