/*
 * The shop's inventory and, in Resources, a prefab for every ResourceName: the items of the tank
 * with the scripts that ride on them, the fish, the finger (Shop.Palec) and its food.
 */
using UnityEngine;

public static partial class Levels {
	static Item_Shop[] Inventory() {
		// The entries run by WarunekPojawienia from 0 up to 5000, each SaveID is distinct, and
		// each ResourceName names a prefab that ItemPrefabs makes; only the first five are demo
		// items and only the aquarium is unselectable.
		return new[] {
			Item(1, "Aquarium", 0, eTypPrzedmiotu.Akwarium, "Akwarium", true, true),
			Item(2, "Goldfish", 1, eTypPrzedmiotu.Ryba, "Ryba", true),
			Item(3, "White gravel", 2, eTypPrzedmiotu.Piasek, "Piasek", true),
			Item(4, "Orange food", 2, eTypPrzedmiotu.Jedzenie, "JedzenieOrange", true),
			Item(7, "Themes", 2, eTypPrzedmiotu.Themes, "Themes", true),
			Item(80, "Finger toy", 5, eTypPrzedmiotu.Akwarium, "Zabawka"),
			Item(10, "Round stone", 10, eTypPrzedmiotu.Kamien, "Kamien"),
			Item(71, "Bubbles", 15, eTypPrzedmiotu.Babelki, "Babelki"),
			Item(30, "Blue backdrop", 20, eTypPrzedmiotu.Tlo, "TloBlue"),
			Item(72, "Review star", 25, eTypPrzedmiotu.Akwarium, "RateTheApp"),
			Item(41, "Green plant", 30, eTypPrzedmiotu.Roslina, "RoslinaGreen"),
			Item(20, "Driftwood", 40, eTypPrzedmiotu.Driftwood, "Driftwood"),
			Item(5, "Blue food", 50, eTypPrzedmiotu.Jedzenie, "JedzenieBlue"),
			Item(60, "Ship wreck", 50, eTypPrzedmiotu.Ornament, "Wrak"),
			Item(42, "Red plant", 60, eTypPrzedmiotu.Roslina, "RoslinaRed"),
			Item(70, "Clock", 80, eTypPrzedmiotu.Zegar, "Zegar"),
			Item(6, "Citron food", 100, eTypPrzedmiotu.Jedzenie, "JedzenieCitron"),
			Item(51, "Stone of love", 100, eTypPrzedmiotu.Kamien, "StoneOfLove"),
			Item(43, "Tall plant", 120, eTypPrzedmiotu.Roslina, "RoslinaTall"),
			Item(73, "Bonus shell", 150, eTypPrzedmiotu.Kamien, "Bonus"),
			Item(31, "Reef backdrop", 200, eTypPrzedmiotu.Tlo, "TloReef"),
			Item(8, "Second fish", 250, eTypPrzedmiotu.Ryba, "Ryba2"),
			Item(61, "Castle", 300, eTypPrzedmiotu.Ornament, "Zamek"),
			Item(62, "Golden castle", 5000, eTypPrzedmiotu.Ornament, "ZamekZloty"),
		};
	}

	static Item_Shop Item(int id, string nazwa, int points, eTypPrzedmiotu typ, string resource, bool demo = false, bool unselectable = false) {
		// Each item is its own GameObject, named with its display name and handed to Player.Asset
		// before its fields are filled.
		Item_Shop item = Player.Asset(new GameObject(nazwa)).AddComponent<Item_Shop>();
		item.SaveID = id;
		item.Nazwa = nazwa;
		item.WarunekPojawienia = points;
		item.Typ = typ;
		item.ResourceName = resource;
		item.isDemoVersion = demo;
		item.isUnselectable = unselectable;
		return item;
	}

	/// <summary>
	/// The prefabs the inventory loads by ResourceName.
	/// </summary>
	static void ItemPrefabs() {
		GameObject tank = Prefab("Akwarium", 0, 22, 35);
		tank.AddComponent<TutorialAkwarium>();
		// The clip is 0.5 long and its event is at 0.5, so OnWodaWlana is called as the clip ends;
		// being the only clip, it is also the default.
		Clips(tank, Clip("WodaWlana", 0.5f, 0.5f, "OnWodaWlana"));

		// Two fish from one builder: FishID 0 at x -10 and FishID 1 at x 10, both at y 20 and z
		// 30.
		Fish("Ryba", 0, -10);
		Fish("Ryba2", 1, 10);

		GameObject gravel = Prefab("Piasek", 0, 3, 35);
		gravel.layer = 10;
		// The collider is 76x4x56 at (0,3,35), just inside the Floor wall of 80x4x60 that Tank
		// puts at (0,2,35).
		gravel.AddComponent<BoxCollider>().size = new Vector3(76, 4, 56);
		gravel.AddComponent<TutorialGravel>();
		// Clips returns the gravel's Animation, whose default clip is "Wjazd", so AnimacjeWlotu
		// holds that one Animation.
		gravel.AddComponent<WjazdPiasku>().AnimacjeWlotu = new[] { Clips(gravel, Clip("Wjazd", 0.5f)) };
		PykPiasku pyk = gravel.AddComponent<PykPiasku>();
		pyk.p1 = Go("p1", gravel).AddComponent<ParticleEmitter>();
		pyk.p2 = Go("p2", gravel).AddComponent<ParticleEmitter>();

		Food("JedzenieOrange", eFishColour.Orange);
		Food("JedzenieBlue", eFishColour.Blue);
		Food("JedzenieCitron", eFishColour.Citron);

		GameObject themes = Prefab("Themes", 30, 30, 60);
		themes.AddComponent<TutorialTheme>();
		// The theme prefab is its own ThemeIcon.
		themes.AddComponent<ThemeItem>().ThemeIcon = themes;
		Prefab("Zabawka", -30, 30, 60);

		// AddComponent returns the HidePlace, so .gameObject leads back to the same prefab for the
		// ArcadePopup.
		Prefab("Kamien", -6, 14, 30).AddComponent<HidePlace>().gameObject.AddComponent<ArcadePopup>();
		Prefab("Driftwood", 20, 6, 45).AddComponent<HidePlace>().gameObject.AddComponent<ArcadePopup>();
		Prefab("TloBlue", 0, 22, 63);
		Prefab("TloReef", 0, 22, 63);
		Plant("RoslinaGreen", -12);
		Plant("RoslinaRed", -6);
		Plant("RoslinaTall", 6);
		Ornament("Wrak", 12);
		Ornament("Zamek", -12);
		Ornament("ZamekZloty", 0);

		GameObject clock = Prefab("Zegar", 25, 35, 62);
		Zegar zegar = clock.AddComponent<Zegar>();
		Clips(clock, Clip("Wjazd", 0.5f));
		clock.AddComponent<GuiClock>();
		clock.AddComponent<ArcadePopup>();
		// The five digits are quads under the clock at x -3, -1.5, 0, 1.5 and 3 on its centre
		// line, with K in the middle.
		zegar.H1 = Digit(clock, "H1", -3);
		zegar.H2 = Digit(clock, "H2", -1.5f);
		zegar.K = Digit(clock, "K", 0);
		zegar.M1 = Digit(clock, "M1", 1.5f);
		zegar.M2 = Digit(clock, "M2", 3);

		GameObject bubbles = Prefab("Babelki", -30, 5, 50);
		bubbles.AddComponent<Bubbles>();
		AudioSource sound = bubbles.AddComponent<AudioSource>();
		sound.clip = Sound("Babelki", 4);
		sound.loop = true;

		Prefab("RateTheApp", 30, 8, 30).AddComponent<RateTheApp>();

		GameObject stone = Prefab("StoneOfLove", -25, 6, 30);
		StoneOfLove love = stone.AddComponent<StoneOfLove>();
		love.Dziecko = Go("Dziecko", stone);
		love.TextureOn = Tex("TextureOn");
		love.TextureOff = Tex("TextureOff");
		love.ParticlesOn = Go("ParticlesOn", stone).AddComponent<ParticleEmitter>();

		GameObject shell = Prefab("Bonus", 10, 9, 25);
		shell.AddComponent<BoxCollider>().size = new Vector3(6, 6, 6);
		Item_Bonus bonus = shell.AddComponent<Item_Bonus>();
		bonus.BombelkiBonus = Go("BombelkiBonus", shell).AddComponent<ParticleEmitter>();
		Animation idle = Clips(Go("Muszla", shell), Clip("idle", 1));
		// Clips turned playAutomatically off, so it is turned back on after the call, and the
		// looping is set on the clip itself.
		idle.clip.wrapMode = WrapMode.Loop;
		idle.playAutomatically = true;
	}

	/// <summary>
	/// A prefab in Resources, with a renderer whose texture is named after it.
	/// </summary>
	static GameObject Prefab(string resource, float x, float y, float z) {
		GameObject g = Go(resource, null, x, y, z);
		// Material and texture both take the resource name; g.renderer reaches the MeshRenderer
		// added on the line before.
		g.AddComponent<MeshRenderer>().sharedMaterial = Mat(resource);
		g.renderer.sharedMaterial.mainTexture = Tex(resource);
		// Whatever Player.Resource returns for the name and object is the prefab, so callers add
		// their scripts to that return value.
		return Player.Resource(resource, g);
	}

	static void Fish(string resource, int id, float x) {
		// Fish skip Prefab: the root gets no renderer and no material; the renderer with both
		// materials goes on the Body child below.
		GameObject fish = Player.Resource(resource, Go(resource, null, x, 20, 30));
		FishAI ai = fish.AddComponent<FishAI>();
		ai.FishID = id;
		// The three randomizers share times of 1 to 3 and speeds of 0.05 to 0.2; speed takes
		// values 0.15 to 0.7, turning and level 0.5 to 1.5.
		Range(ai.RandPredkosci, 1, 3, 0.15f, 0.7f, 0.05f, 0.2f);
		Range(ai.RandSkrecania, 1, 3, 0.5f, 1.5f, 0.05f, 0.2f);
		Range(ai.RandPoziomu, 1, 3, 0.5f, 1.5f, 0.05f, 0.2f);
		// "wpadanie" comes first and so is the default clip.
		Clips(fish, Clip("wpadanie", 0.5f), Clip("idle", 1), Clip("idle_middle", 1), Clip("idle_full", 1), Clip("swimming", 1), Clip("turnRight20", 0.5f), Clip("turnLeft20", 0.5f));
		fish.AddComponent<TutorialRyba>();
		fish.AddComponent<WpadanieRyby>();
		fish.AddComponent<EyeFollower>().Eye = Go("Eye", fish, 0.5f, 0.5f, 1);

		GameObject body = Go("Body", fish);
		FishTextureChanger colours = body.AddComponent<FishTextureChanger>();
		colours.FishID = id;
		colours.material1 = Mat("Body");
		colours.material2 = Mat("Fins");
		body.AddComponent<MeshRenderer>().sharedMaterials = new[] { colours.material1, colours.material2 };
		// Every public field of FishTextureChanger is checked: a Texture2D field still null gets a
		// blank texture named after the field, a Texture2D field already set is left alone because
		// the else-if tests only for Shader, and every Shader field gets a new Shader named after
		// it.
		foreach (var f in typeof(FishTextureChanger).GetFields())
			if (f.FieldType == typeof(Texture2D) && f.GetValue(colours) == null) f.SetValue(colours, Tex(f.Name));
			else if (f.FieldType == typeof(Shader)) f.SetValue(colours, new Shader { name = f.Name });
	}

	static void Range(Randomizer r, float time1, float time2, float value1, float value2, float speed1, float speed2) {
		// Each pair is a minimum and a maximum: time, then value, then speed.
		r.ChangeTimeMin = time1;
		r.ChangeTimeMax = time2;
		r.ChangeValueMin = value1;
		r.ChangeValueMax = value2;
		r.ChangeSpeedMin = speed1;
		r.ChangeSpeedMax = speed2;
	}

	/// <summary>
	/// The food box in the shop: a disabled Jedzenie that only holds the colour.
	/// </summary>
	static void Food(string resource, eFishColour colour) {
		// All three food boxes share the spot (-30,38,60) and differ only in texture, material and
		// colour.
		GameObject box = Prefab(resource, -30, 38, 60);
		box.AddComponent<TutorialJedzenie>();
		Jedzenie j = box.AddComponent<Jedzenie>();
		j.Kolor = colour;
		// Turned off right after its colour is set, so the box only carries Kolor.
		j.enabled = false;
	}

	static void Plant(string resource, float x) {
		Item_Growable grow = Prefab(resource, x, 5, 55).AddComponent<Item_Growable>();
		grow.gameObject.AddComponent<ArcadePopup>();
		// Every plant grows three times, along y, with 200 points to full; plants stand at y 5 and
		// z 55 and differ only in x.
		grow.IleRazyUrosnie = 3;
		grow.RosnijOsY = true;
		grow.PunktowDoFull = 200;
	}

	static void Ornament(string resource, float x) {
		GameObject g = Prefab(resource, x, 7, 30);
		// Ornaments go on layer 14 with an 8x8x8 collider, and Item_Movable moves the prefab
		// itself; of the three, only the wreck gets IPadTransform.
		g.layer = 14;
		g.AddComponent<BoxCollider>().size = new Vector3(8, 8, 8);
		g.AddComponent<Item_Movable>().root = g;
		g.AddComponent<ArcadePopup>();
		if (resource == "Wrak") g.AddComponent<IPadTransform>();
	}

	static Cyferka Digit(GameObject clock, string name, float x) { return Quad(clock, name, x, 0).AddComponent<Cyferka>(); }

	/// <summary>
	/// Shop.Palec: the finger with its emitter, and the food it drops, turned so that local -z
	/// points down.
	/// </summary>
	static GameObject Finger() {
		GameObject finger = Go("Palec");
		// Unlike the items, the finger is not put in Resources; it goes through Player.Asset, as
		// each pellet does.
		finger.AddComponent<ParticleEmitter>();
		Palec palec = finger.AddComponent<Palec>();
		palec.JedzenieOrange = Pellet("JedzenieOrange", eFishColour.Orange);
		palec.JedzenieBlue = Pellet("JedzenieBlue", eFishColour.Blue);
		palec.JedzenieCitron = Pellet("JedzenieCitron", eFishColour.Citron);
		return Player.Asset(finger);
	}

	static GameObject Pellet(string name, eFishColour colour) {
		GameObject g = Go(name);
		// A turn of -90 about x takes local forward (0,0,1) to (0,1,0), so local +z points up.
		g.transform.rotation = Quaternion.AngleAxis(-90, Vector3.right);
		g.AddComponent<MeshRenderer>().sharedMaterial = Mat(name);
		Jedzenie j = g.AddComponent<Jedzenie>();
		// The pellets get distance 60 and life_time 30; the shop boxes that Food builds do not set
		// these.
		j.distance = 60;
		j.life_time = 30;
		j.Kolor = colour;
		return Player.Asset(g);
	}
}
