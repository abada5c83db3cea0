/*
 * Applies the shared SaveGame.instance.Mixed_Color to this renderer's first two materials every
 * frame. It disables itself when the stored Selected Theme is 0, which is also the default when
 * unset.
 */
using UnityEngine;

public class ColorMixer : MonoBehaviour
{
	Material koloryzowany_material;
    Material koloryzowany_material2;

	void Start ()
	{
		if (renderer)
		{
			if (renderer.materials.Length > 0)
			{
				// renderer.materials returns this renderer's own material instances, so tinting
				// does not touch other objects using the asset.
				koloryzowany_material = renderer.materials[0];
			}
            if (renderer.materials.Length > 1)
            {
                koloryzowany_material2 = renderer.materials[1];
            }
		}
		if (PlayerPrefs.GetInt("Selected Theme",0) == 0)
		{
			enabled = false;
		}
	}

	void Update ()
	{
		if (koloryzowany_material)
		{
			koloryzowany_material.SetColor("_Color",SaveGame.instance.Mixed_Color);
		}
        if (koloryzowany_material2)
        {
            koloryzowany_material2.SetColor("_Color", SaveGame.instance.Mixed_Color);
        }
	}
}
