/*
 * Keeps a separate local position and scale of this object for each Device value, so one layout
 * per screen type and orientation can be stored in the scene. The first time a device is met, its
 * current transform is captured; on later switches the stored values are written back. LateUpdate
 * follows Platform.Device. Because the component also runs in edit mode, a designer can switch
 * devices, arrange the object and call Save to overwrite the slot for the current one.
 */
using UnityEngine;

[ExecuteInEditMode]
public class IPadTransform : MonoBehaviour 
{
	[HideInInspector] Device current_device;

	[System.Serializable]
	public class Data
	{
		public Vector3 origScale = new Vector3();
		public Vector3 origPosition = new Vector3();
	}
	
	[HideInInspector] public Data Resolution_iPhoneLandscape;
	[HideInInspector] public bool iPhoneLandscape_saved = false;
	[HideInInspector] public Data Resolution_iPhonePortrait;
	[HideInInspector] public bool iPhonePortrait_saved = false;

	[HideInInspector] public Data Resolution_iPadPortrait;
	[HideInInspector] public bool iPadPortrait_saved = false;
	[HideInInspector] public Data Resolution_iPadLandscape;
	[HideInInspector] public bool iPadLandscape_saved = false;

	void Awake()
	{
		// Captures or restores the portrait phone slot first, so current_device starts as
		// iPhonePortrait and the next LateUpdate switches to whatever Platform reports.
		SwitchTo(Device.iPhonePortrait);
	}

	void LateUpdate()
	{
		if ( current_device != Platform.Device )
		{
			SwitchTo( Platform.Device );
		}
	}

	/// <summary>
	/// Each device has its own block and saved flag; a value with no block, such as none, changes
	/// nothing but still becomes current_device.
	/// </summary>
	void SwitchTo(Device plat)
	{
		if ( plat == Device.iPhoneLandscape )
		{
			if ( !iPhoneLandscape_saved )
			{
				Resolution_iPhoneLandscape.origPosition = transform.localPosition;
				Resolution_iPhoneLandscape.origScale = transform.localScale;
				iPhoneLandscape_saved = true;
			}
			else
			{
				transform.localPosition = Resolution_iPhoneLandscape.origPosition;
				transform.localScale = Resolution_iPhoneLandscape.origScale;
			}
		}
		
		if ( plat == Device.iPhonePortrait )
		{
			if ( !iPhonePortrait_saved )
			{
				Resolution_iPhonePortrait.origPosition = transform.localPosition;
				Resolution_iPhonePortrait.origScale = transform.localScale;
				iPhonePortrait_saved = true;
			}
			else
			{
				transform.localPosition = Resolution_iPhonePortrait.origPosition;
				transform.localScale = Resolution_iPhonePortrait.origScale;
			}
		}

		if ( plat == Device.iPadLandscape )
		{
			if ( !iPadLandscape_saved )
			{
				Resolution_iPadLandscape.origPosition = transform.localPosition;
				Resolution_iPadLandscape.origScale = transform.localScale;
				iPadLandscape_saved = true;
			}
			else
			{
				transform.localPosition = Resolution_iPadLandscape.origPosition;
				transform.localScale = Resolution_iPadLandscape.origScale;
			}
		}
		
		if ( plat == Device.iPadPortrait )
		{
			if ( !iPadPortrait_saved )
			{
				Resolution_iPadPortrait.origPosition = transform.localPosition;
				Resolution_iPadPortrait.origScale = transform.localScale;
				iPadPortrait_saved = true;
			}
			else
			{
				transform.localPosition = Resolution_iPadPortrait.origPosition;
				transform.localScale = Resolution_iPadPortrait.origScale;
			}
		}

		current_device = plat;
	}
	
	/// <summary>
	/// Overwrites the slot of current_device with the present transform even when it was already
	/// saved; for none, nothing is stored.
	/// </summary>
	public void Save()
	{
		if ( current_device == Device.iPhoneLandscape )
		{
			Resolution_iPhoneLandscape.origPosition = transform.localPosition;
			Resolution_iPhoneLandscape.origScale = transform.localScale;
		}
		
		if ( current_device == Device.iPhonePortrait )
		{
			Resolution_iPhonePortrait.origPosition = transform.localPosition;
			Resolution_iPhonePortrait.origScale = transform.localScale;
		}

		if ( current_device == Device.iPadLandscape )
		{
			Resolution_iPadLandscape.origPosition = transform.localPosition;
			Resolution_iPadLandscape.origScale = transform.localScale;
		}
		
		if ( current_device == Device.iPadPortrait )
		{
			Resolution_iPadPortrait.origPosition = transform.localPosition;
			Resolution_iPadPortrait.origScale = transform.localScale;
		}
	}
}
