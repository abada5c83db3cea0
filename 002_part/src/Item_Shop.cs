/*
 * Inspector data for a shop entry; DemoShop loads ResourceName from Resources and passes SaveID to
 * the spawned item's OnCreated.
 */
using UnityEngine;

public class Item_Shop : MonoBehaviour
{	
	public int SaveID;
	/// <summary>
	/// Widoczny na liscie Itemow
	/// </summary>
	public string Nazwa;
	/// <summary>
	/// 0 domyslny, 1 kupiony, wyjatki itp
	/// </summary>
	public int WarunekPojawienia;

	public bool isUnselectable;
	public bool isDemoVersion;

	public Object sourceAsset;
	public bool skyforce;
	public eTypPrzedmiotu Typ;
	public string ResourceName;
	
	int m_bCreated = 0;
}
