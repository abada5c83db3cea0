/*
 * Scales a placed item by the points earned since it was bought; OnCreated stores the save id and
 * schedules Grow 0.1 s later.
 */
using UnityEngine;


public class Item_Growable : MonoBehaviour {
	
	public float IleRazyUrosnie; // do czego rosnie
	public bool RosnijOsX;
	public bool RosnijOsY;
	public bool RosnijOsZ;
	public float PunktowDoFull;
    public int ModyfikatorPunktow;

    int BuyPoints;
    int save_id;

    Vector3 size;
	
	#region OnCreated()
	public void OnCreated(int SaveID)
	{
        save_id = SaveID;

		Invoke("Grow",0.1f);
	}
	#endregion

	#region Grow()
	/// <summary>
	/// growth = clamp((SaveGame.Points + ModyfikatorPunktow − BuyPoints) / PunktowDoFull, 0, 1),
	/// which needs a positive PunktowDoFull. Example: 150 points, no modifier and bought at 100,
	/// with PunktowDoFull 200, gives 0.25, so scale 1 with IleRazyUrosnie 3 becomes 1.5 on each
	/// enabled axis. The base is the current localScale, so every call multiplies on top of the
	/// last.
	/// </summary>
	void Grow()
	{
        BuyPoints = PlayerPrefs.GetInt("Item|" + save_id + "| BuyPoints", 0);

        float growth = SaveGame.Points + ModyfikatorPunktow - BuyPoints;
        growth = Mathf.Clamp(growth, 0, 1000000);
        growth /= PunktowDoFull;
		growth = Mathf.Clamp(growth,0,1);
		
        size = transform.localScale;
		
		if(RosnijOsX) 
		{
			size.x = Mathf.Lerp(transform.localScale.x, transform.localScale.x * IleRazyUrosnie, growth);
		}
		if (RosnijOsY)
		{
			size.y = Mathf.Lerp(transform.localScale.y,transform.localScale.y * IleRazyUrosnie, growth);
		}
		if (RosnijOsZ)
		{
			size.z = Mathf.Lerp(transform.localScale.z,transform.localScale.z * IleRazyUrosnie, growth);
		}
		
        transform.localScale = size;
	}
	#endregion
}
