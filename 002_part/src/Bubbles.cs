/*
 * Polls SaveGame.BubblesSound every 0.2 s and mutes the bubble audio unless it is 0.
 */
using UnityEngine;

public class Bubbles : MonoBehaviour 
{
	AudioSource audio_component;

	#region Start()
	void Start()
	{
		audio_component = GetComponent<AudioSource>();
		InvokeRepeating("UpdateSoundONOFF",0.0f,0.2f);
	}
	#endregion

	#region UpdateSoundONOFF()
	void UpdateSoundONOFF()
	{
		if (SaveGame.BubblesSound == 0)
		{
			audio_component.mute = false;
		}
		else
		{
			audio_component.mute = true;
		}

	}
	#endregion

	#region OnApplicationPause()
	/// <summary>
	/// Runs on both pause and resume, since pause is not checked.
	/// </summary>
	void OnApplicationPause (bool pause)
	{
		audio.Play();
	}
	#endregion
}
