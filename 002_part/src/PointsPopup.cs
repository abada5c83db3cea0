/*
 * Polls the PlayerPrefs "Popup" value about every 21 frames. A positive value is reset to 0,
 * formatted into the original text, and the animation restarts.
 */
using UnityEngine;

public class PointsPopup : MonoBehaviour {
	public TextMesh Text;
	
	private string orginal_text;
	
	private int delay = 0;
	
	public ParticleEmitter Emiter;
	
	void Start () {
		orginal_text = Text.text;
	}
	
	void Update () {
		// delay runs 20 down to -1, so a check happens once every 21 frames.
		delay--;
		if(delay < 0) {
			delay = 20;
			int points = PlayerPrefs.GetInt("Popup");
			if(points > 0) {
				PlayerPrefs.SetInt("Popup", 0);
				RunPopup(points);
			}
		}
	}
	
	void RunPopup(int points) {
		Text.text = string.Format(orginal_text, points);
		animation.Stop();
		animation.Play();
	}
	
	void Emit() {
		if(Emiter != null) {
			Emiter.Emit();
		}
	}
}
