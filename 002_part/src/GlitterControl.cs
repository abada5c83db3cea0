/*
 * Once a second, starting immediately, enables the particle emitter only while the saved theme is
 * 7, otherwise disables it.
 */
using UnityEngine;

public class GlitterControl : MonoBehaviour {
	public ParticleEmitter emitter;
	
	// Use this for initialization
	void Start () {
	
		InvokeRepeating("UpdateGlitter", 0.0f, 1.0f);
	}

	void UpdateGlitter() {
	
		
		
		if ( SaveGame.SelectedTheme == 7) {
		
			
			emitter.enabled = true;
			
		} else
		{
		
			emitter.enabled = false;
			
		}
		
		
	}
}
