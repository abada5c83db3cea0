/*
 * A horizontal drag-to-scroll strip of icons. Items sit dx apart under SelectorRoot; a drag moves
 * the target offset, a release snaps it to a slot, and each active frame eases the root toward
 * that target. selected_item is kept at zero or a negative slot number so it matches the leftward
 * offset, and GetSelectedItem turns it back into a slot index.
 */
using UnityEngine;

public class IAPSelector : MonoBehaviour {
    // editables
    public GameObject ItemPrefab;
    public GameObject SelectorRoot;

    public float dx;

    public Camera MenuCamera;

    System.Collections.ArrayList items;

    // dynamics


    float orginal_x;
    public float selector_x;
    public float selector_x_target;
    public int selected_item;

    bool grabed;
    float grab_delta;
    Vector3 grap_point;

    Vector3 orginal_pos;

    int items_no;

    /// <summary>
    /// Frame counters: scroll_delay holds the strip still after a clear, and input_delay ignores
    /// touches after Close.
    /// </summary>
    int scroll_delay;
    int input_delay;

    public MenuPage menu_page;
    void Start() {
        items = new System.Collections.ArrayList();
        orginal_pos = SelectorRoot.transform.localPosition;
        orginal_x = orginal_pos.x;

        scroll_delay = 0 ;
        input_delay = 0;
    }

    /// <summary>
    /// Places the icon at i*dx. The prefab needs a ThemeItem, and items_no grows only when a prefab
    /// is set.
    /// </summary>
    public void AddItem(int i, Texture2D icon) {
        float x = i*dx;

        if(ItemPrefab!=null){
            GameObject item = Instantiate(ItemPrefab) as GameObject;
            item.transform.parent = SelectorRoot.transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(x,0,0);
            ThemeItem ti = (ThemeItem)item.GetComponent(typeof(ThemeItem));
            ti.UpdateIcon( icon );

            items.Add(item);

            items_no++;
        }
    }

    /// <summary>
    /// Resets the strip to an offset of 20, held for 15 active frames. After that it eases toward 0
    /// by 30% per frame: 20, 14, 9.8, 6.86 and so on.
    /// </summary>
    public void ClearSelector() {
        items_no = 0;
        selector_x = 20;
        selector_x_target = 0;

        scroll_delay = 15;

        for(int i=0;i!=items.Count;i++){
            GameObject item = (GameObject)items[i];
            Destroy(item);
        }
        items.Clear();

        selected_item = -1;
    }

    /// <summary>
    /// Slides toward 12 and blocks input for 15 frames; the items are removed 0.1 s later.
    /// </summary>
    public void Close(){
        selector_x_target = 12;
        input_delay = 15;
        Invoke("ClearSelector",.1f);
    }

    void Update() {
        if(menu_page.Aktywne)
            ActiveUpdate();
    }

    void ActiveUpdate() {
        if(scroll_delay>0){
            scroll_delay--;
            orginal_pos.x = orginal_x+selector_x;
            SelectorRoot.transform.localPosition = orginal_pos;
        } else {
            selector_x = Mathf.Lerp( selector_x, selector_x_target, .3f);
            orginal_pos.x = orginal_x+selector_x;
            SelectorRoot.transform.localPosition = orginal_pos;
        }

        if(input_delay>0){
            input_delay--;
        } else {
        
        RaycastHit hit;
        // A press on this collider starts a grab and skips the rest of the frame. While grabbed,
        // each frame's x movement over the collider moves the target 1.6 times as far in the same
        // direction and adds to grab_delta. A release anywhere ends the grab and snaps.
        if(Input.GetMouseButtonDown(0) && collider.Raycast( MenuCamera.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity ) ){
            grabed = true;
            grab_delta = 0;
            grap_point = hit.point;
            return;
        }
        RaycastHit hit2;
        if(grabed && collider.Raycast ( MenuCamera.ScreenPointToRay(Input.mousePosition), out hit2, Mathf.Infinity ) ){
            Vector3 delta = grap_point - hit2.point;
            delta.y = 0;
            delta.z = 0;
            selector_x_target -= delta.x*1.6f;
            grab_delta += Mathf.Abs(delta.x);
            grap_point = hit2.point;
        }

        if(Input.GetMouseButtonUp(0)){
            grabed = false;
            grab_delta = 0;
            OgraniczSlidera();
        }
            }
    }

    /// <summary>
    /// Snaps the target to a slot. With dx 2 and four items, a target of -5.3 gives
    /// (int)((-5.3-1)/2) = -3, which is clamped to -3..0, so the target becomes -6 and
    /// GetSelectedItem returns 3.
    /// </summary>
    void OgraniczSlidera(){
        selected_item = (int)((selector_x_target-dx/2)/dx);
        selected_item = -Mathf.Clamp ( -selected_item, 0, items_no-1); 
        selector_x_target = selected_item * dx;
    }

    /// <summary>
    /// A tap counts as grabbed only after more than 0.1 units of accumulated movement.
    /// </summary>
    public bool isGrabbed() {
        if(grab_delta > .1f ) {
            return grabed;
        }

        return false;
    }

    public int GetSelectedItem() {
        return Mathf.Clamp ( -selected_item, 0, items_no-1); 
    }
}
