/*
 * Drifts the shared Mixed_Color between random palette entries. Each blend runs from Prev to
 * Target as ColorMixer_Timer climbs to 1; then Target becomes Prev and a new Target is drawn.
 */
using UnityEngine;

public class ColorMixer_Colors : MonoBehaviour 
{
	public Color[]	ColorMixer;
	Color 	 ColorMixer_Prev;
	Color 	 ColorMixer_Target;
	public Color	 ColorMixer_Mixed;
	public float	 ColorMixer_Timer;
	public float	 ColorMixerSpeed;
	
	void Start () 
	{
		ColorMixer_Prev = ColorMixer[Random.Range(0,ColorMixer.Length)];
		ColorMixer_Target = ColorMixer[Random.Range(0,ColorMixer.Length)];
	}

	void Update () 
	{
		SaveGame.instance.Mixed_Color = Color.Lerp(ColorMixer_Prev,ColorMixer_Target,ColorMixer_Timer);
				
		// A blend lasts about 1/ColorMixerSpeed seconds, e.g. 2 s at 0.5. The new target can
		// repeat the old one, holding the colour for a cycle; the palette needs at least one
		// entry.
		ColorMixer_Timer += Time.smoothDeltaTime * ColorMixerSpeed;
		if (ColorMixer_Timer>1)
		{
			ColorMixer_Timer = 0;
			ColorMixer_Prev = ColorMixer_Target;
			ColorMixer_Target = ColorMixer[Random.Range(0,ColorMixer.Length)];
		}
	}
}
