/*
 * On a left click that hits this object's collider, spawns BombPrefab at most once per half
 * second.
 */
using UnityEngine;

public class MilitaryThemeBomby : MonoBehaviour {
	public GameObject BombPrefab;
	
	private float BombFiredTimer;
	private float TorpedoFiredTimer;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			RaycastHit hit  = new RaycastHit();
			if(collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit,10000.0f)) {
				if(Time.time > (BombFiredTimer+0.5f)) {
					BombFiredTimer = Time.time;
					if(BombPrefab!=null) {
						// Only x follows the click. Height is fixed at 50 and depth is random in
						// 0–40, so a hit at x=12 spawns at (12, 50, z).
						Vector3 newpos = Vector3.zero;
						newpos.x = hit.point.x;
						newpos.y = 50;
						newpos.z = Random.Range(0.0f,40.0f);
						GameObject newmissile = (GameObject)Instantiate(BombPrefab,newpos,Quaternion.identity);
					}
				}
			}
		}
	}
}
