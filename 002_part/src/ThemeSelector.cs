/*
 * Horizontal snapping carousel of theme icons. AddItem places icons to the right, dx apart.
 * ActiveUpdate eases SelectorRoot toward selector_x_target and drags it while the pointer stays on
 * this collider. On release, OgraniczSlidera snaps the target to an item slot and records
 * selected_item. ClearSelector and Close reset the strip; ThemesPage reads GetSelectedThemeID and
 * isGrabbed.
 */
using UnityEngine;
using System.Collections;

public class ThemeSelector : MonoBehaviour {
	public GameObject ItemPrefab, SelectorRoot;
	public float dx;
	
	public Camera MenuCamera;
	
	
	private ArrayList items;
	private float orginal_x;
	
	public float selector_x;
	public float selector_x_target;
	
	public int selected_item;
	
	private bool grabed;
	
	private float grab_delta;
	
	private Vector3 grap_point;
	private Vector3 orginal_pos;
	
	private int items_no;
	
	private int scroll_delay;
	private int input_delay;
	
	public MenuPage menu_page; 

	void Start () {
		items = new ArrayList();
		
		orginal_pos = SelectorRoot.transform.localPosition;
		orginal_x = orginal_pos.x;
		
		selected_item = 0;
		
		scroll_delay = 0;
		input_delay = 0;
	}
	
	public void AddItem(int i, int id, Texture2D icon) {
		// Item i sits at x = i*dx, so a root offset of -k*dx puts item k at the root's original x.
		float tx = i*dx;
		
		if(ItemPrefab != null) {
			GameObject iw = (GameObject)Instantiate(ItemPrefab);
			iw.transform.parent = SelectorRoot.transform;
			iw.transform.localScale = Vector3.one;
			iw.transform.localPosition = new Vector3(tx, 0.0f, 0.0f);
			ThemeItem si = (ThemeItem)iw.GetComponent(typeof(ThemeItem));
			si.UpdateIcon(icon);
			si.UpdateID(id);
			items.Add(iw);
			items_no++;
			// Clamping after each add keeps the target and selection within the items present so
			// far.
			OgraniczSlidera();
		}
	}
	
	public void ClearSelector() {
		items_no = 0;
		// Starts 20 units to the right and holds there for 15 frames before easing.
		selector_x = 20.0f;
		selector_x_target = -SaveGame.SelectedTheme*dx;
		
		scroll_delay = 15;
		
        for(int i = 0; i != items.Count; i++) {
			GameObject go = (GameObject)items[i];
			Destroy(go);
		}
		items.Clear();
		
		OgraniczSlidera();
		
		// Marks no selection until AddItem's clamping picks one; GetSelectedThemeID returns -1
		// until then.
		selected_item = -1;
	}
	
	public void Close() {
		// Sends the strip toward x 12, blocks input for 15 frames, and clears the items 0.1
		// seconds later.
		selector_x_target = 12.0f;
		input_delay = 15;
		Invoke("ClearSelector", 0.1f);
	}

	void Update () {
		if(menu_page.Aktywne) {
			ActiveUpdate();	
		}
	}
	
	void ActiveUpdate () {
		// During scroll_delay the root is held at selector_x without easing toward the target.
		if(scroll_delay > 0) {
			scroll_delay--;	
			
			orginal_pos.x = orginal_x + selector_x;
		
			SelectorRoot.transform.localPosition = orginal_pos;			
		}
		else {
			selector_x = Mathf.Lerp(selector_x, selector_x_target, 0.3f);
			
			orginal_pos.x = orginal_x + selector_x;
			
			SelectorRoot.transform.localPosition = orginal_pos;
		}
		
		// Input is ignored while input_delay counts down, but the movement above continues.
		if(input_delay > 0) {
			input_delay--;
			return;
		}
		
		if(Input.GetMouseButtonDown(0)) {
			RaycastHit hit;
			if(collider.Raycast(MenuCamera.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity)) {
				grabed = true;		
				grab_delta = 0;
				grap_point = hit.point;
				return;
			}
		}
        RaycastHit hit2;
        if(grabed && collider.Raycast(MenuCamera.ScreenPointToRay(Input.mousePosition), out hit2, Mathf.Infinity)) {
			Vector3 delta = grap_point - hit2.point;
			delta.y = 0.0f;
			delta.z = 0.0f;
			
			// Horizontal drag is scaled by 1.6, so the strip moves faster than the pointer.
			selector_x_target -= delta.x*1.6f;
			
			grab_delta += Mathf.Abs(delta.x);
			
			grap_point = hit2.point;
		}
		
		if(Input.GetMouseButtonUp(0)) {
			grabed = false;
			OgraniczSlidera();
		}
	}
	
	void OgraniczSlidera() {
		// Integer truncation snaps the target to a slot. Example with dx 2: target -4.6 gives
		// (-5.6)/2 = -2.8, truncated to -2, so item 2 at -4. Target -5.2 gives -3.1, so item 3 at
		// -6.
		selected_item = (int)((selector_x_target - dx/2) / dx);
		selected_item = Mathf.Clamp(-selected_item, 0, items_no-1);
		selector_x_target = -selected_item*dx;
	}
	
	public int GetSelectedThemeID() {
		if(items.Count == 0)
			return -1;
		
		// A selected_item of -1, as left by ClearSelector, returns -1.
		if(selected_item < 0 || selected_item > items.Count)
			return -1;
		
		GameObject go = (GameObject)items[selected_item];
		ThemeItem t = (ThemeItem)go.GetComponent(typeof(ThemeItem));
		
		return t.id;
	}
	
	/// <summary>
	/// Counts as grabbed only after more than 0.1 of accumulated drag, so holding still does not
	/// hide the prompts.
	/// </summary>
	public bool isGrabbed() {
		if(grab_delta > 0.1f)
			return grabed;
		
		return false;
	}
}
