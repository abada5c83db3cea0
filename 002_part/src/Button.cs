/*
 * Holds inspector-set data only: which key event to react to and which button identifier.
 */
using UnityEngine;

public class Button : MonoBehaviour {

	
	public enum eReakcja {
		
		OnKeyUp,
		OnKeyDown
	};
	
	public eReakcja RekcjaNa;
	public Buttons ButtonID;
	
	void Start () {
	
	}

	void Update () {
	
	}
	
	
}
