using UnityEngine;

public class Shaker : MonoBehaviour {
	
	public ParticleEmitter Light;
	public ParticleEmitter Bubbles;
	// Czas od którego wyzwaniany jest efekt
	private float bubbles_timer=0;
	
	// Use this for initialization
	void Start () {
		
		Light.emit=false;
		
		Invoke("RunLight",3);
	}

	private void RunLight(){
		Light.emit=true;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.acceleration.magnitude>1.8f){
			
			bubbles_timer+=1f;
			
			if(bubbles_timer>4) Bubbles.emit=true;
			
		}
		
		bubbles_timer=Mathf.Lerp(bubbles_timer,0,0.1f);
		
		if(bubbles_timer<1) Bubbles.emit=false;
		
	}
}
