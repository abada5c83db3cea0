/*
 * Keeps the shop items that Shop.UpdateNewItems found newly available, in the order they came,
 * until NewItemsPopup takes them out and clears the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewItemQueue : MonoBehaviour
{
	public static NewItemQueue instance;

	Queue<Item_Shop> items = new Queue<Item_Shop>();

	public bool new_items_available
	{
		get { return items.Count > 0; }
	}

	#region Awake()
	void Awake ()
	{
		if (instance != null)
		{
			Debug.Log("Error:  Already an instance of a manager.  Should only be one", this);
		}
		instance = this;
	}
	#endregion

	public void AddItem (Item_Shop item)
	{
		items.Enqueue(item);
	}

	public int GetItemsNo ()
	{
		return items.Count;
	}

	/// <summary>
	/// null once the queue is empty.
	/// </summary>
	public Item_Shop getItem ()
	{
		return items.Count > 0 ? items.Dequeue() : null;
	}

	public void clearItems ()
	{
		items.Clear();
	}
}
