/*
 * Pushes the fog colour and two range values to all shaders every frame, and paints the main
 * camera background in the fog colour.
 */
using UnityEngine;

public class FogControl : MonoBehaviour {


	public Color AirFogColor;
	public float AirFogA;
	public float AirFogB;
	
	// Update is called once per frame
	void Update () {
		Shader.SetGlobalColor("FogColor", AirFogColor);
		Shader.SetGlobalFloat("FogRangeA", AirFogA);
		Shader.SetGlobalFloat("FogRangeB", AirFogB);
		
		Camera.main.backgroundColor = AirFogColor;
	}
}
