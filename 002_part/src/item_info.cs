/*
 * Tags an item instance with its save id and item type, hidden from the Inspector.
 */
using UnityEngine;

public class item_info : MonoBehaviour
{
	[HideInInspector]
	public int save_id;
	[HideInInspector]
	public eTypPrzedmiotu Typ;
}
