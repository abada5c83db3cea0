using System;
using UnityEngine;

[Serializable]
public class ThemeItem : MonoBehaviour
{
	public ThemeItem()
	{
	}

	public virtual void OnShopEventBuy()
	{
	}

	public virtual void OnShopEventSell()
	{
	}
}
