/*
 * Half a second after a shop purchase, sets "Standby Text" to 3, but only the first time, using a
 * PlayerPrefs flag.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TutorialJedzenie : MonoBehaviour
{
	public TutorialJedzenie()
	{
	}

	public virtual IEnumerator OnShopEventBuy()
	{
		yield return new WaitForSeconds(0.5f);
		// On later purchases the flag is already set, so "Standby Text" is left unchanged.
		if (PlayerPrefs.GetInt("FoodTutorial", 0) == 0)
		{
			PlayerPrefs.SetInt("FoodTutorial", 1);
			PlayerPrefs.SetInt("Standby Text", 3);
		}
	}

	public virtual void Start()
	{
	}
}
