/*
 * Declares empty handlers for shop buy and sell events.
 */
using System;
using UnityEngine;

[Serializable]
public partial class ThemeItem : MonoBehaviour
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
