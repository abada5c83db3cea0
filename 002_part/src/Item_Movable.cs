/*
 * Lets the user drag an item's root in move mode and remembers its x in PlayerPrefs. Grabbed
 * captures the grab offset, Update follows the pointer while the left button is held, and button
 * release ends the drag; Start and OnDisable keep SaveGame.MoveableItem counted.
 */
using UnityEngine;

public class Item_Movable : MonoBehaviour 
{
	public GameObject root;
	
	bool grabbed = false;
	
	Vector3 screenSpace;
	Vector3 offset;

	int item_id;

	#region Start()
	void Start ()
	{
		SaveGame.MoveableItem ++;
		print ("SaveGame.MoveableItem " + SaveGame.MoveableItem + " " + gameObject.name);
	}
	#endregion

	#region OnDisable()
	void OnDisable ()
	{
		SaveGame.MoveableItem --;
		print ("SaveGame.MoveableItem " + SaveGame.MoveableItem + " " + gameObject.name);
	}
	#endregion

	#region Grabbed()
	/// <summary>
	/// Keeps the pointer at root's screen depth and stores the root-to-pointer offset, so the item
	/// does not jump to centre under the finger.
	/// </summary>
	void Grabbed()
	{
		grabbed = true;
		screenSpace = Camera.main.WorldToScreenPoint(root.transform.position);
		offset = root.transform.position-Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,screenSpace.z));
	}
	#endregion
	
	#region SendItemID()
	void SendItemID (int id)
	{
		print ("item id = " + id);
		item_id = id;
	}
	#endregion

	#region Update()
	/// <summary>
	/// Release is checked outside the mode test, so a drag always ends on button up, even if move
	/// mode is switched off mid-drag.
	/// </summary>
	void Update ()
	{
		if (GameMenu.instance.MoveItemsMode)
		{
			if(grabbed)
			{
				if(Input.GetMouseButton(0))
				{
						Vector3 curScreenSpace = new Vector3(Input.mousePosition.x,Input.mousePosition.y,screenSpace.z);	
						Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset; 
						// x is limited to ±31 and y is kept, so only x and z follow the pointer.
						// Only x is saved, keyed by item_id from SendItemID (0 until it arrives).
						curPosition.x = Mathf.Clamp(curPosition.x, -31.0f, 31.0f);
						curPosition.y = root.transform.position.y;
					
						root.transform.position = curPosition;
						PlayerPrefs.SetFloat("OverridePos_" + item_id.ToString() ,curPosition.x);
				}
			}
		}
		if(Input.GetMouseButtonUp(0))
		{
			grabbed  = false;
		}
	}
	#endregion
}
