/*
 * Sets device each frame from the iPad flag and whether the screen is wider than it is tall. The
 * static members reach the first Platform found in the scene.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Platform : MonoBehaviour {
	
	static Platform instance;
	public static Platform Instance
	{
		get
		{
			if ( instance == null )
			{
				// Cached after the first search; with no Platform in the scene, the getter throws.
				instance = (Platform)FindObjectOfType(typeof(Platform));
				
				if ( instance == null )
					throw new System.NullReferenceException("Brak singletonu platformy!");
			}
			
			return instance;
		}
	}
	
	public static Device Device
	{
		get { return Instance == null ? Device.none : Instance.device; }
		set
		{
			if ( Application.isEditor )
				Instance.device = value;
			else
				throw new System.InvalidOperationException("Tylko w edit mode!");
		}
	}
	
	public bool iPad = false;
	
	public Device device = Device.iPhonePortrait;
	
	void Update()
	{
		if ( iPad )
		{
			// A square screen counts as portrait, since width must be strictly greater.
			if ( Screen.width > Screen.height )
				device = Device.iPadLandscape;
			else
				device = Device.iPadPortrait;
		}
		else
		{
			if ( Screen.width > Screen.height )
				device = Device.iPhoneLandscape;
			else
				device = Device.iPhonePortrait;
		}
	}
}
