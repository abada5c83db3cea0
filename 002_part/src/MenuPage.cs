/*
 * Holds a menu state value and the Aktywne flag that the page scripts check each frame before
 * running their per-frame logic.
 */
using UnityEngine;

public class MenuPage : MonoBehaviour {
	public MenuState IdentyfikatorMenu;
	public bool Aktywne;
}
