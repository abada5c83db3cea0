/*
 * Populates a demo tank. Start creates the fish, the sand and one random background at once, then
 * a coroutine drops up to three extra Other items two seconds apart. Each item is a prefab loaded
 * by ResourceName and told its SaveID through OnCreated; pop-up items also get PopUp and
 * StartWpadania.
 */
using UnityEngine;
using System.Collections;

public class DemoShop : MonoBehaviour 
{
	public Item_Shop ryba;
	public Item_Shop piasek;
	public Item_Shop[] tla;

	public Item_Shop[] Other;

	int[] losy;

	#region Start()
	void Start ()
	{
		// Draws three distinct values from 0 to 9; retrying on duplicates always ends, because ten
		// values exist. tla must be non-empty for the background pick.
		losy = new int[3]; // trzy losy 
		for (int i=0;i!=losy.Length;i++)
		{
			losy[i] = -1;
		}
		for (int i=0;i!=losy.Length;i++)
		{
			bool find = false; // inicjuj losowanie
			while (find == false) // losuj
			{
				int random = Random.Range(0,10);
				bool found = false;
				for (int j=0;j!=losy.Length;j++) 
				{
					if (random == losy[j])
					{ // jest juz na liscie
						found = true;
					}
				}
				if (found == false)
				{
					losy[i] = random;
					find = true;
				}
			}
		}
		
		//tworzenie
		CreateItem(ryba);
		CreateItem(piasek);
		
		// tlo
		CreateItem(tla[Random.Range(0,tla.Length)]);

		StartCoroutine(DelayedCreate());
	}
	#endregion

	#region DelayedCreate
	/// <summary>
	/// Value 0 and values past the end of Other are skipped. For example, draws {0, 4, 7} with six
	/// Other items spawn only Other[4], after a 2 s wait.
	/// </summary>
	IEnumerator DelayedCreate ()
	{
		for (int i=0;i!=losy.Length;i++)
		{
			if (losy[i] > 0 && losy[i] < Other.Length) // 0 to tlo pewne
			{
				yield return new WaitForSeconds(2);
				CreateItemPopup(Other[losy[i]]);
			}
		}
	}
	#endregion

	#region CreateItem()
	/// <summary>
	/// Null entries and missing resources are skipped without a message; CreatedFromSave and
	/// OnCreated reach every child component.
	/// </summary>
	void CreateItem (Item_Shop shop_item)
	{
		if (shop_item == null)
			return;
		
		GameObject _inst;
		Object _asset = Resources.Load(shop_item.ResourceName);
		
		if (_asset != null)
		{
			_inst = (GameObject)Instantiate(_asset);
			_inst.BroadcastMessage("CreatedFromSave", SendMessageOptions.DontRequireReceiver);
			_inst.BroadcastMessage("OnCreated", shop_item.SaveID, SendMessageOptions.DontRequireReceiver);
		}
	}
	#endregion
	
	#region CreateItemPopup()
	/// <summary>
	/// shop_item must be non-null here. PopUp goes to the root object only; the other two messages
	/// go to all children.
	/// </summary>
	void CreateItemPopup (Item_Shop shop_item)
	{
		GameObject _inst;
		Object _asset = Resources.Load(shop_item.ResourceName);	
		
		if (_asset != null)
		{
			_inst = (GameObject)Instantiate(_asset);
			_inst.SendMessage("PopUp", SendMessageOptions.DontRequireReceiver);
			_inst.BroadcastMessage("StartWpadania", SendMessageOptions.DontRequireReceiver);
			_inst.BroadcastMessage("OnCreated", shop_item.SaveID, SendMessageOptions.DontRequireReceiver);
			
		}
	}
	#endregion

	void Update ()
	{
	}
}
