/*
 * Scrolls Scrolled along its local y, either by dragging on this object's collider as seen from
 * MenuCamera or, with AutoScroll set, by drifting on its own. Each frame selector_y moves 30% of
 * the way toward selector_y_target and is added to the starting local y.
 */
using UnityEngine;

public class VerticalScroll : MonoBehaviour {
	
	public Camera MenuCamera;
	public float MaxY;
	public GameObject Scrolled;
	public bool AutoScroll;
	
	// Orginal transform position y
	private float orginal_y;
	
	// Variables for animation
	private float selector_y;
	private float selector_y_target;
	
	private bool grabed;
	private Vector3 grap_point;
	
	private Vector3 orginal_pos;
	

	// Use this for initialization
	void Start () {
		orginal_pos = Scrolled.transform.localPosition;
		
		orginal_y=Scrolled.transform.localPosition.y;
	}
	
	// Update is called once per frame
	void Update () {
		
		// While the content is hidden, both easing and input stop.
		if(!Scrolled.renderer.isVisible){
			return;	
		}
		
		
		selector_y=Mathf.Lerp(selector_y,selector_y_target,0.3f);
		
		orginal_pos.y=orginal_y+selector_y;
		
		Scrolled.transform.localPosition=orginal_pos;
		
		if(!AutoScroll){
		
			RaycastHit hit;

            if (Input.GetMouseButtonDown(0) && collider.Raycast(MenuCamera.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity))
            {
                grabed = true;
                grap_point = hit.point;
                // The press frame only records the grab point; movement starts on the next frame
                // and lasts only while the ray keeps hitting the collider.
                return;
            }

            RaycastHit hit2;
            if (grabed && collider.Raycast(MenuCamera.ScreenPointToRay(Input.mousePosition), out hit2, Mathf.Infinity))
            {
                // Moving the pointer up by 0.5 makes delta.y equal -0.5 and raises the target by
                // 0.5, so the content follows the finger; the range is clamped only on release.
                Vector3 delta = grap_point - hit2.point;
                delta.x = 0;
                delta.z = 0;
                selector_y_target-=delta.y;


                grap_point = hit2.point;
            }



            if (Input.GetMouseButtonUp(0))
            {
                grabed = false;
                OgraniczSlidera();
            }
		}else{
			selector_y_target+=0.02f;
			
			if(selector_y_target>MaxY){
				selector_y=-7.6f;
				selector_y_target=-7.6f;
				
			}
				
		}
	}
	
	private void OgraniczSlidera(){
		
		if(selector_y_target>MaxY){
			selector_y_target=MaxY;
		}
		
		if(selector_y_target<0){
			selector_y_target=0;
		}
	}

    // Wlot animation is started
	private void onWlotStart(){
        if (AutoScroll)
        {
            selector_y = -7.6f;
            selector_y_target = -7.6f;
        }
        else
        {
            selector_y = 0;
            selector_y_target = 0;
        }
	}
    

}
