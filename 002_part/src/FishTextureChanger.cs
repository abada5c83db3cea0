/*
 * Picks a fish texture from the saved theme, the fish colour and the current mood, and cross-fades
 * to a new one over many frames. Start applies the colour saved for this FishID directly to the
 * two assigned materials. smoothTextureChange switches the renderer to blending shaders, feeds
 * them the old and new textures, and sets the transition flag. Update reads that flag, raises the
 * blend alpha each frame until it reaches 1, then restores the solid shaders with the new texture
 * as the current one.
 */
using UnityEngine;

public class FishTextureChanger : MonoBehaviour {
	
	public int FishID;
	public Material material1;
	public Material material2;
	public Texture2D Orange_1;
	public Texture2D Orange_2;
	public Texture2D Orange_3;
	
	public Texture2D Blue_1;
	public Texture2D Blue_2;
	public Texture2D Blue_3;
	
	public Texture2D Citron_1;
	public Texture2D Citron_2;
	public Texture2D Citron_3;
	
	public Texture2D Zombie;
	public Texture2D Military;
	
	
	public Shader shaderSolid1;
	public Shader shaderSolid2;
	public Shader shaderTransparent1;
	public Shader shaderTransparent2;
	
	public Texture2D Texture1;
	public Texture2D Texture2;
	
	/// <summary>
	/// While true, Update advances the blend and smoothTextureChange ignores any new request.
	/// </summary>
	private bool transition;
	private float texture_blend;
	
	// Use this for initialization
	void Start () {
	
		transition = false;
		changeColor();
	}
	
	void Update() {
		if (transition) {
			
			// At 0.002 per frame the fade takes about 500 frames; the finished texture becomes
			// Texture1 so the next change fades from it.
			if (texture_blend >= 1f) {
				Texture1 = Texture2;
				
				renderer.materials[0].shader = shaderSolid1;
				renderer.materials[1].shader = shaderTransparent1;
				texture_blend = 0f;
				renderer.materials[0].SetTexture("_MainTex", Texture1);
				renderer.materials[1].SetTexture("_MainTex", Texture1);
				transition = false;
			} else {
				// The blend factor reaches the shaders as the alpha of _Color.
				Color c = Color.white;
				c.a = texture_blend;
				renderer.materials[0].SetColor("_Color", c);
				renderer.materials[1].SetColor("_Color", c);
				texture_blend += 0.002f;
			}
		}
	}
	
	void setTexture(Texture2D new_texture) {
		
		material1.SetTexture("_MainTex", new_texture);
		material2.SetTexture("_MainTex", new_texture);
	}
	
	Texture2D getNewTexture(eFishColour color) {
	
		eFishMood mood = SaveGame.instance.getFishMood();
		
		// Themes 5 and 8 override both colour and mood with a single texture.
		if (PlayerPrefs.GetInt("Selected Theme") == 5) {
			
			return Zombie;
		}
		if (PlayerPrefs.GetInt("Selected Theme") == 8) {
			
			return Military;
		}
		
		
		// Citron
		if (color==eFishColour.Citron) {
			
			if (mood == eFishMood.Normal) {
				
				return Citron_1;
			
			} else if (mood == eFishMood.Agressive) {
				
				return Citron_2;
			
			} else if (mood == eFishMood.Depressed) {
				
				return Citron_3;
				
			}

		}
		
		// Orange
		if (color==eFishColour.Orange) {
			
			if (mood == eFishMood.Normal) {
				
				return Orange_1;
			
			} else if (mood == eFishMood.Agressive) {
				
				return Orange_2;
			
			} else if (mood == eFishMood.Depressed) {
				
				return Orange_3;
			}
		}
		
		// Blue
		if (color==eFishColour.Blue) {
			
			if (mood == eFishMood.Normal) {
				
				return Blue_1;
			
			} else if (mood == eFishMood.Agressive) {
				
				return Blue_2;
			
			} else if (mood == eFishMood.Depressed) {
				
				return Blue_3;
			}
		}
	
		// Any colour or mood not matched above falls back to Orange_1.
		return Orange_1;
	}
	
	public void smoothTextureChange(eFishColour color) {

		if (transition) return;

		Texture2 = getNewTexture(color);
	
		renderer.materials[0].shader = shaderSolid2;
		renderer.materials[1].shader = shaderTransparent2;
		texture_blend = 0f;
		renderer.materials[0].SetTexture("_MainTex", Texture1);
		renderer.materials[0].SetTexture("_MainTex2", Texture2);
		renderer.materials[1].SetTexture("_MainTex", Texture1);
		renderer.materials[1].SetTexture("_MainTex2", Texture2);
		Color c = Color.white;
		c.a = texture_blend;
		renderer.materials[0].SetColor("_Color", c);
		renderer.materials[1].SetColor("_Color", c);
		transition = true;
		
		// Only FishID 0 and 1 persist their colour, each under its own key; other IDs save
		// nothing.
		if (FishID == 0)
		PlayerPrefs.SetInt("FishColour",(int) color);
		
		if (FishID == 1)
		PlayerPrefs.SetInt("FishColour2",(int) color);
	}
	private void changeColor() {
		
		eFishColour color = eFishColour.Orange;
		
		// Other FishID values keep Orange; a missing key reads as value 0.
		if (FishID == 0)
		color = (eFishColour) PlayerPrefs.GetInt("FishColour", 0);
		
		if (FishID == 1)
		color = (eFishColour) PlayerPrefs.GetInt("FishColour2", 0);
		
		Texture1 = getNewTexture(color);
		// The initial texture goes to material1 and material2 rather than to renderer.materials.
		setTexture(Texture1);
	}
}
