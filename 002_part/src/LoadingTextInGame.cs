/*
 * Copies the text saved under a PlayerPrefs key into a TextMesh once, at start.
 */
using UnityEngine;

public class LoadingTextInGame : MonoBehaviour {
	public TextMesh LoadingText;

	void Start () {
		LoadingText.text = PlayerPrefs.GetString("Loading Texts Los");
	}
	

}
