/*
 * On a left click that hits this object's collider, spawns TorpedoPrefab at most once per half
 * second.
 */
using UnityEngine;

public class MilitaryThemeTorpedy : MonoBehaviour {
	public GameObject TorpedoPrefab;
	
	private float TorpedoFiredTimer;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			RaycastHit hit  = new RaycastHit();
			if(collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit,10000.0f)) {
				if(Time.time > (TorpedoFiredTimer+0.5f)) {
					TorpedoFiredTimer = Time.time;
					if(TorpedoPrefab!=null) {
						// Only y follows the click. x is fixed at 40 and depth is random in 0–40,
						// so a hit at y=7 spawns at (40, 7, z).
						Vector3 newpos = Vector3.zero;
						newpos.x = 40;
						newpos.y = hit.point.y;
						newpos.z = Random.Range(0.0f,40.0f);
						GameObject newmissile = (GameObject)Instantiate(TorpedoPrefab,newpos,Quaternion.identity);
					}
				}
			}
		}
	}
}
