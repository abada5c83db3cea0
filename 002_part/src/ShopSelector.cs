/*
 * Vertical drag list of shop items. AddItem stacks instances under SelectorRoot, dy apart going
 * down. ActiveUpdate eases the root toward selector_y_target and drags it while the pointer stays
 * on this collider. On release, a drag shorter than 0.6 counts as a tap and buys the item under
 * the pointer. OgraniczSlidera then clamps the target so the list scrolls only across the rows
 * beyond five.
 */
using UnityEngine;
using System.Collections;

public class ShopSelector : MonoBehaviour {
	public GameObject ItemPrefab, SelectorRoot;
	public float dy;
	
	public Camera MenuCamera;
	
	
	private ArrayList items;
	private float orginal_y;
	
	public float selector_y;
	public float selector_y_target;
	
	private bool grabed;
	private Vector3 grap_point;
	private Vector3 orginal_pos;
	
	private int items_no;
	
	private int delay;
	
	private float grab_delta;
	
	public MenuPage menu_page;

	void Start () {
		// AddItem and ClearSelector use this list, so calling them before Start throws.
		items = new ArrayList();
		
		orginal_pos = SelectorRoot.transform.localPosition;
		orginal_y = orginal_pos.y;
	}
	
	public void AddItem(int i, int save_id, string nazwa) {
		// Item i sits at y = -i*dy; with dy 1.5, item 3 is at -4.5.
		float tx = -i*dy;
		
		// Without a prefab nothing is added, and items_no stays unchanged.
		if(ItemPrefab != null) {
			GameObject iw = (GameObject)Instantiate(ItemPrefab);
			iw.transform.parent = SelectorRoot.transform;
			iw.transform.localScale = Vector3.one;
			iw.transform.localPosition = new Vector3(0.0f, tx, 0.0f);
			ShopItem si = (ShopItem)iw.GetComponent(typeof(ShopItem));
			si.save_id = save_id;
			si.Name.text = nazwa;
			items.Add(iw);
			items_no++;
		}
	}
	
	public void ClearSelector() {
		items_no = 0;
		// Restarts 20 units below rest and holds for 10 frames, then eases back up to 0.
		selector_y = -20.0f;
		selector_y_target = 0;
		
		orginal_pos.y = orginal_y + selector_y;
		SelectorRoot.transform.localPosition = orginal_pos;
		delay = 10;
		
        for(int i = 0; i != items.Count; i++) {
			GameObject go = (GameObject)items[i];
			Destroy(go);
		}
		items.Clear();
	}

	void Update () {
		if(menu_page.Aktywne) {
			ActiveUpdate();	
		}
	}
	
	void ActiveUpdate () {
		if(delay > 0) {
			delay--;
			return;			
		}
		
		// Closes 30% of the gap to the target each frame.
		selector_y = Mathf.Lerp(selector_y, selector_y_target, 0.3f);
		
		orginal_pos.y = orginal_y + selector_y;
		
		SelectorRoot.transform.localPosition = orginal_pos;
		
		
		if(Input.GetMouseButtonDown(0)) {
			grab_delta = 0.0f;
			RaycastHit hit;
			// A drag starts only when the press hits this object's collider.
			if(collider.Raycast(MenuCamera.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity)) {
				grabed = true;		
				grap_point = hit.point;
				return;
			}
		}
        RaycastHit hit2;
        if(grabed && collider.Raycast(MenuCamera.ScreenPointToRay(Input.mousePosition), out hit2, Mathf.Infinity)) {
			// Only vertical pointer movement scrolls. grab_delta sums its absolute size to tell
			// taps from drags.
			Vector3 delta = grap_point - hit2.point;
			delta.x = 0.0f;
			delta.z = 0.0f;
			
			selector_y_target -= delta.y;
			grab_delta += Mathf.Abs(delta.y);
			
			grap_point = hit2.point;
		}
		
		if(Input.GetMouseButtonUp(0)) {
			// On a tap, each item whose collider the pointer ray hits is bought, then every entry
			// under the root refreshes its icon.
			if(grab_delta < 0.6f) {
				for(int i = 0; i != items.Count; i++) {
					GameObject go = (GameObject)items[i];
					RaycastHit h;
					if(go.collider.Raycast(MenuCamera.ScreenPointToRay(Input.mousePosition), out h, Mathf.Infinity)) {
						ShopItem si= (ShopItem)go.GetComponent(typeof(ShopItem));
						Shop.instance.BuyItem(si.save_id);
						SelectorRoot.BroadcastMessage("UpdateIcon", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			
			grabed = false;
			OgraniczSlidera();
		}
	}
	
	void OgraniczSlidera() {
		// Example: 8 items with dy 1.5 allow targets from 0 to (8-5)*1.5 = 4.5. Five or fewer
		// items pin the target at 0.
		if(items_no <= 5) {
			selector_y_target = 0;
		}
		else {
			float t = 0.0f;
			
			t = (items_no - 5) * dy;
			if(selector_y_target > t)
				selector_y_target = t;
			
			if(selector_y_target < 0) {
				selector_y_target = 0;	
			}
		}
	}

}
