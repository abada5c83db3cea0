/*
 * Plays a timed fireworks show. After PlayDelay the component's animation is restarted whenever it
 * stops, and while it plays the glow renderers' texture offset follows miganie. While RunFireWorks
 * has set play, each particle source fires at a random position on its own random interval.
 */
using UnityEngine;

public class FireWorks : MonoBehaviour 
{
 	public ParticleEmitter[] Sources;
	float[] timers;
	public float MinTime;
	public float MaxTime;
	public float PlayDelay;
	public Renderer[] NewYearGlow;
    float run_timer;
    bool play;
    public float miganie=0;

	// Use this for initialization
	void Start ()
	{
		// timers is sized from Sources once, so Sources must keep that length.
		timers = new float[Sources.Length];
		for (int i=0;i!=timers.Length;i++)
		{
			timers[i] = Random.Range(MinTime,MaxTime);
		}

		// w kciukach y offset
		for (int i=0;i!=NewYearGlow.Length;i++)
		{
			// Both textures start at y offset 0.5, the setting used when miganie is not positive.
			NewYearGlow[i].material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
            NewYearGlow[i].material.SetTextureOffset("_AlfaTex", new Vector2(0, 0.5f));
		}

        run_timer = PlayDelay;
	}
	
	// Update is called once per frame
	void Update () 
	{
        // Only StopFireWorks resets run_timer, so once the delay passes the animation restarts
        // every time it ends.
        run_timer -= Time.deltaTime;
        if (run_timer < 0)
        {
            if (animation.isPlaying == false)
            {
                animation.Stop();
                animation.Play();
            }
        }

		if (animation.isPlaying)
		{
			for (int i=0;i!=NewYearGlow.Length;i++)
			{
				// miganie above 0 switches both textures to offset 0; otherwise they go to 0.5.
				if(miganie > 0)
				{
					NewYearGlow[i].material.SetTextureOffset("_MainTex", new Vector2(0, 0.0f));
                    NewYearGlow[i].material.SetTextureOffset("_AlfaTex", new Vector2(0, 0.00f));
				}
				else
				{
					// w kciukach y offset
					NewYearGlow[i].material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
                    NewYearGlow[i].material.SetTextureOffset("_AlfaTex", new Vector2(0, 0.50f));
				}
			}
		}
		
        if (play)
        {
		    for (int i=0;i!=timers.Length;i++)
		    {
			    timers[i] -= Time.deltaTime;
			    if (timers[i] < 0)
			    {
				    timers[i] = Random.Range(MinTime,MaxTime);
				    // Each firing moves the source to x −30 to 30, y 25 to 40, z 55 to 57 and
				    // starts a new wait of MinTime to MaxTime.
				    Sources[i].transform.position = new Vector3 (Random.Range(-30f,30f),Random.Range(25f,40f),Random.Range(55f,57f));
				    Sources[i].Emit ();
			    }
		    }
        }
	}
	
	#region RunFireWorks()
	public void RunFireWorks ()
	{
        play = true;
	}
	#endregion
	
	#region StopFireWorks()
	/// <summary>
	/// Resets the delay, so the animation starts again once PlayDelay elapses; emission stays off
	/// until RunFireWorks is called.
	/// </summary>
	public void StopFireWorks ()
	{
        run_timer = PlayDelay;
		play = false;
		animation.Stop();
	}
	#endregion
}
