using UnityEngine;

public class BombAI : MonoBehaviour {
	//Do ustawiania w edytorze:
	
	public GameObject BulletMesh;
	
	public ParticleEmitter Trail;
	public ParticleEmitter Boom;
	
	// Czy pocisk już zabity?
	private bool killed;
	
	void Awake() {
    
		
	}
	
	
	// Update is called once per frame
	void Update () {
	    transform.Translate(0.0f,-0.4f,0.0f);
		if(!killed) {
			if(transform.position.y < 5 || Physics.CheckSphere(transform.position,4)) {
				BulletMesh.SetActiveRecursively(false);
				Trail.emit=false;
				Boom.Emit();
				Invoke("KillMe", 4.0f);
				killed = true;
			}
		}
	}
	 
	void KillMe() {
		Destroy(gameObject);
	}
	
}
