/*
 * Food that sinks along its local −z axis at 0.02 units per frame; it is handed to
 * AkcjeUzytkownika.ZjedzJedzenie once life_time runs out or it drops below height 5.
 */
using UnityEngine;

public class Jedzenie : MonoBehaviour
{
	public float distance; // odleglosc od goscia zeby zareagowal
	public float life_time;

	public eFishColour Kolor;


	#region Start()
	void Start ()
	{
	}
	#endregion

	#region Update()
	void Update () 
	{
		transform.Translate (0, 0, -0.02f);

		life_time -= Time.deltaTime;
		if (life_time < 0 || transform.position.y < 5) // 5 to wartosc podloza
		{
			AkcjeUzytkownika.instance.ZjedzJedzenie(gameObject);
		}
	}
	#endregion

	#region OnDrawGizmos()
	/// <summary>
	/// Draws the distance radius in the editor.
	/// </summary>
	void OnDrawGizmos () 
	{
		Gizmos.DrawWireSphere(transform.position,distance);
	}
	#endregion

	#region UpdateFoodColor()
	/// <summary>
	/// Stores Kolor's integer value in SaveGame.FoodColor.
	/// </summary>
	void UpdateFoodColor () 
	{
		SaveGame.FoodColor = (int)Kolor;
	}
	#endregion
}
