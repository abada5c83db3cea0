/*
 * On application pause, records every active AudioSource with its playback position and stops them
 * all; on resume, restarts only those that had advanced, from the saved position. The snapshot
 * array is the only state carried between the pause call and the resume call.
 */
using UnityEngine;

public class AudioSourceSuspendHack : MonoBehaviour
{
	class AudioSourceInfo
	{
		public AudioSource audioSource;
		public float time;
		public bool wasPlaying;
	}
	
	AudioSourceInfo[] sourcesToBeResumed;
	
	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			AudioSource[] audioSources = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
			if (audioSources != null && audioSources.Length > 0)
			{
				sourcesToBeResumed = new AudioSourceInfo[audioSources.Length];
				for (int i = 0; i < sourcesToBeResumed.Length; ++i)
				{
					sourcesToBeResumed[i] = new AudioSourceInfo();
					sourcesToBeResumed[i].audioSource = audioSources[i];
					sourcesToBeResumed[i].time = audioSources[i].time;
					// A position above zero is what counts as playing here, so a source still at
					// zero stays stopped on resume.
					if (audioSources[i].time > 0)
					{
						sourcesToBeResumed[i].wasPlaying = true;
					}
					else
					{
						sourcesToBeResumed[i].wasPlaying = false;
					}
					audioSources[i].Stop();
				}
			}
			else
			{
				sourcesToBeResumed = null;
			}
		}
		else
		{
			if (sourcesToBeResumed != null && sourcesToBeResumed.Length > 0)
			{
				foreach (AudioSourceInfo asi in sourcesToBeResumed)
				{
					if (asi.wasPlaying)
					{
						asi.audioSource.time = asi.time;
						asi.audioSource.Play();
					}
				}
			}
		}
	}
}
