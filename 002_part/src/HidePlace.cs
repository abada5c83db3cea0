/*
 * Registers its GameObject as a hiding spot with AkcjeUzytkownika at Start, but only if that
 * singleton already exists.
 */
using UnityEngine;

public class HidePlace : MonoBehaviour
{
	#region Start()
	void Start ()
	{
		if (AkcjeUzytkownika.instance)
		{
			AkcjeUzytkownika.instance.AddKryjowke(this.gameObject);
		}
	}
	#endregion
	
	#region Update()
	void Update () 
	{
	}
	#endregion
}
