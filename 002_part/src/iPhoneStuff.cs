/*
 * Turns off keyboard autorotation and screen dimming at start. Each frame it counts shaking frames
 * into shake_timer, publishes the count through PlayerPrefs, and turns the screen to match the
 * device orientation.
 */
using UnityEngine;

public class iPhoneStuff : MonoBehaviour {
	
	int shake_timer = 0;
	
	public void Start()
	{
		iPhoneKeyboard.autorotateToLandscapeLeft = false; 
		iPhoneKeyboard.autorotateToLandscapeRight = false; 
		iPhoneKeyboard.autorotateToPortrait = false; 
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;

		iPhoneSettings.screenCanDarken = false; 		

		// inicjalizacja zmiennej shake_timer
		shake_timer = 0;
		PlayerPrefs.SetInt("shake_timer", shake_timer);
	}
		
	// aktualizacja zmiennej shake_timer
	public void Update()
	{
		// A frame counts as shaking when the acceleration vector is at least 1.6 long; the count
		// rises by one per such frame and reaches PlayerPrefs only once it is above 10.
		if(iPhoneInput.acceleration.magnitude >= 1.6f)
		{
			++shake_timer;
			if(shake_timer > 10)
			{
				PlayerPrefs.SetInt("shake_timer", shake_timer);
			}
		}
		else
		{
			// Calm frames lower the count by one down to zero, but the stored value is refreshed
			// only at 1 or 0; after 12 shaking frames PlayerPrefs holds 12 until eleven calm
			// frames bring it to 1.
			if(shake_timer > 0)
			{
				--shake_timer;
			}
			if( shake_timer <= 1)
			{
				PlayerPrefs.SetInt("shake_timer", shake_timer);
			}
		}

		UpdateScreenOrientation();
	}
	
	// access static variables to query onschreen orientation
	public void UpdateScreenOrientation()
	{
		// Only the four listed readings change the screen; any other device orientation leaves it
		// as it was.
		if (iPhoneInput.orientation == iPhoneOrientation.LandscapeLeft && iPhoneSettings.screenOrientation != iPhoneScreenOrientation.LandscapeLeft)
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.LandscapeLeft;
			
		if (iPhoneInput.orientation == iPhoneOrientation.LandscapeRight && iPhoneSettings.screenOrientation != iPhoneScreenOrientation.LandscapeRight)
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.LandscapeRight;
			
		if (iPhoneInput.orientation == iPhoneOrientation.Portrait && iPhoneSettings.screenOrientation != iPhoneScreenOrientation.Portrait)
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.Portrait;
			
		if (iPhoneInput.orientation == iPhoneOrientation.PortraitUpsideDown && iPhoneSettings.screenOrientation != iPhoneScreenOrientation.PortraitUpsideDown)
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.PortraitUpsideDown;
	}
}
