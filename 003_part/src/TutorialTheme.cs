/*
 * Half a second after every shop purchase, sets the PlayerPrefs value "Standby Text" to -1.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TutorialTheme : MonoBehaviour
{
	public TutorialTheme()
	{
	}

	public virtual IEnumerator OnShopEventBuy()
	{
		yield return new WaitForSeconds(0.5f);
		PlayerPrefs.SetInt("Standby Text", -1);
	}

	public virtual void Start()
	{
	}
}
