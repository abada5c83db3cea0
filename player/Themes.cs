/*
 * The themes: the shop's icons and names, a Resources prefab "#themes/NAME" for every name with
 * the theme scripts on it, and the scene objects that follow the selected theme.
 */
using UnityEngine;

public static partial class Levels {
	/// <summary>
	/// Themes 1 to 8; 4 to 8 are the IAP ones (IAP Item_1 to 5), 5 Zombie, 7 Glitter, 8 Military.
	/// </summary>
	static readonly string[] ThemeNames = { "Coral", "Ice", "Space", "Jungle", "Zombie", "NewYear", "Glitter", "Military" };

	static void Themes(Shop shop) {
		shop.ThemeNames = ThemeNames;
		shop.ThemesIcons = new[] { Tex("PlainTank"), Tex("Coral"), Tex("Ice"), Tex("Space") };
		shop.IAPThemesIcons = new[] { Tex("Jungle"), Tex("Zombie"), Tex("NewYear"), Tex("Glitter"), Tex("Military") };
		foreach (string name in ThemeNames) {
			GameObject theme = Player.Resource("#themes/" + name, Go(name, null, 0, 22, 63));
			theme.AddComponent<MeshRenderer>().sharedMaterials = new[] { Mat(name), Mat(name + "2") };
			theme.AddComponent<ColorMixer>();
		}
		FireWorks(Resources.Load("#themes/NewYear") as GameObject);
		Military(Resources.Load("#themes/Military") as GameObject);

		GameObject water = Go("Water", null, 0, 40, 35);
		water.AddComponent<MeshRenderer>().sharedMaterials = new[] { Mat("Water"), Mat("WaterSurface") };
		water.AddComponent<ColorMixer>();
		ColorMixer_Colors colors = water.AddComponent<ColorMixer_Colors>();
		colors.ColorMixer = new[] { new Color(0.6f, 0.8f, 1), new Color(1, 0.7f, 0.8f), new Color(0.7f, 1, 0.7f) };
		colors.ColorMixerSpeed = 0.5f;
		ParticleEmitter glitter = Go("Glitter", null, 0, 30, 40).AddComponent<ParticleEmitter>();
		glitter.emit = true;
		Go("GlitterControl", null, 0, 30, 40).AddComponent<GlitterControl>().emitter = glitter;
	}

	static void FireWorks(GameObject theme) {
		FireWorks fire = theme.AddComponent<FireWorks>();
		fire.Sources = new[] { Go("Source1", theme).AddComponent<ParticleEmitter>(), Go("Source2", theme).AddComponent<ParticleEmitter>() };
		fire.MinTime = 0.5f;
		fire.MaxTime = 1.5f;
		fire.PlayDelay = 2;
		fire.miganie = 1;
		fire.NewYearGlow = new Renderer[] { Quad(theme, "Glow", 0, 10).renderer };
		Clips(theme, Clip("Fajerwerki", 1)).clip.wrapMode = WrapMode.Loop;
	}

	/// <summary>
	/// A tap on the sky drops a bomb, a tap on the sea sends a torpedo.
	/// </summary>
	static void Military(GameObject theme) {
		GameObject sky = Go("Sky", theme, 0, 12, -25);
		sky.AddComponent<BoxCollider>().size = new Vector3(70, 8, 2);
		sky.AddComponent<MilitaryThemeBomby>().BombPrefab = Missile("Bomb");
		GameObject sea = Go("Sea", theme, 0, -5, -25);
		sea.AddComponent<BoxCollider>().size = new Vector3(70, 20, 2);
		sea.AddComponent<MilitaryThemeTorpedy>().TorpedoPrefab = Missile("Torpedo");
	}

	static GameObject Missile(string name) {
		GameObject g = Go(name);
		GameObject mesh = Quad(g, name + "Mesh", 0, 0);
		ParticleEmitter trail = Go("Trail", g).AddComponent<ParticleEmitter>(), boom = Go("Boom", g).AddComponent<ParticleEmitter>();
		trail.emit = true;
		if (name == "Bomb") {
			BombAI bomb = g.AddComponent<BombAI>();
			bomb.BulletMesh = mesh;
			bomb.Trail = trail;
			bomb.Boom = boom;
		} else {
			TorpedoAI torpedo = g.AddComponent<TorpedoAI>();
			torpedo.BulletMesh = mesh;
			torpedo.Trail = trail;
			torpedo.Boom = boom;
		}
		return Player.Asset(g);
	}
}
