/*
 * The levels, built in code as Unity's scene files and prefabs would hold them: 0 the loading
 * screen, 1 the aquarium, 2 the demo tank. Objects are named after the field or ButtonID that
 * points at them; textures are blank and named after their field; texts are short placeholders
 * with the {0} the code formats.
 */
using System.Reflection;
using UnityEngine;

public static partial class Levels {
	/// <summary>
	/// Read as the levels are built: Demo goes to LoadingTextss.DEMO and IPad to Platform.iPad in
	/// Tank, so they must be set before a level is built.
	/// </summary>
	public static bool Demo, IPad;
	/// <summary>
	/// Set on the first Register, so later calls add no level twice.
	/// </summary>
	static bool registered;

	/// <summary>
	/// GUI objects sit on layer 11; the main and photo cameras cull it with ~(1 &lt;&lt; 11) and
	/// the GUI camera sees it alone with 1 &lt;&lt; 11, which is 2048.
	/// </summary>
	const int GUI = 11;
	/// <summary>
	/// Pages are placed in slots of this width on x: slot n at x = 100n.
	/// </summary>
	const float Width = 100;

	public static void Register() {
		if (registered) return;
		registered = true;
		// The levels are added in the order 0, 1, 2 of the list at the top.
		Player.AddLevel("Loading", LoadingScreen);
		// level 1 takes the scene name that GameMenu.LoadQuariumLevel asks for
		typeof(GameMenu).GetMethod("LoadQuariumLevel", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new GameMenu(), null);
		// This must follow the Invoke, since the name it takes is the one that call requested; the
		// cast assumes a string.
		Player.AddLevel((string)Player.TakeLevelRequest(), Aquarium);
		Player.AddLevel("Demo", DemoTank);
	}

	#region level 0
	static void LoadingScreen() {
		// Level 0 has a camera of its own at z -10, orthographic and tagged MainCamera.
		Camera cam = Go("Main Camera", null, 0, 0, -10).AddComponent<Camera>();
		cam.gameObject.tag = "MainCamera";
		cam.orthographic = true;
		LoadingTextss loading = Text(null, "LoadingText", "").gameObject.AddComponent<LoadingTextss>();
		loading.DEMO = Demo;
		loading.LoadingTexts = new[] {
			"Tap the glass once and your fish comes to see who is there; tap it five times and it hides.",
			"Points grow while you are away, but a hungry fish earns only half of them.",
			"Hold your finger on the glass and the fish will follow it around the tank.",
		};
		loading.LoadingScreen = Tex("LoadingScreen");
		loading.LoadingScreenDemo = Tex("LoadingScreenDemo");
	}
	#endregion

	#region level 1
	static void Aquarium() {
		// Tank comes first for the camera, walls and managers; Shop gets its inventory and finger
		// before ItemPrefabs builds the prefabs the items name, and Menu runs inside the Effects
		// call, after Themes.
		Camera main = Tank();
		Go("MainLoop").AddComponent<MainLoop>();
		Go("iPhoneStuff").AddComponent<iPhoneStuff>();
		Go("AudioSourceSuspendHack").AddComponent<AudioSourceSuspendHack>();
		Go("GlobalGameDataxx").AddComponent<GlobalGameDataxx>();
		Go("DynamicLoader").AddComponent<DynamicLoader>();
		Go("StoreKitManager").AddComponent<StoreKitManager>();
		Shop shop = Go("Shop").AddComponent<Shop>();
		// The items name their prefabs only by ResourceName, so they can be made before
		// ItemPrefabs runs.
		shop.Inventory = Inventory();
		shop.Palec = Finger();
		ItemPrefabs();
		Themes(shop);
		Effects(main, Menu().InventoryPage);
	}

	/// <summary>
	/// The main camera, the floor and back wall the fish feel with their whiskers (layer 13) and
	/// the managers the fish need.
	/// </summary>
	static Camera Tank() {
		// PhotoCamera in Menu is placed with the same position, field of view and culling mask, so
		// a photo frames what this camera shows.
		GameObject main = Go("Main Camera", null, 0, 18.5f, -145);
		main.tag = "MainCamera";
		Camera cam = main.AddComponent<Camera>();
		cam.fieldOfView = 16;
		cam.cullingMask = ~(1 << GUI);
		main.AddComponent<CameraControl>();
		AudioSource puk = main.AddComponent<AudioSource>();
		puk.playOnAwake = false;
		puk.clip = Sound("Puk", 0.2f);
		// The floor spans x -40 to 40, y 0 to 4 and z 5 to 65; the back wall spans y 0 to 44 and z
		// 62 to 66, meeting the floor from z 62 to 65.
		Wall("Floor", 0, 2, 35, 80, 4, 60);
		Wall("BackWall", 0, 22, 64, 80, 44, 4);
		Go("SaveGame").AddComponent<SaveGame>();
		Go("NewItemQueue").AddComponent<NewItemQueue>();
		Go("AkcjeUzytkownika").AddComponent<AkcjeUzytkownika>();
		Go("FishRegister").AddComponent<FishRegister>();
		// IAPListener reads Platform.Instance.iPad to pick the HD or normal product list, so this
		// value decides which purchase ids are recorded.
		Go("Platform").AddComponent<Platform>().iPad = IPad;
		return cam;
	}

	static void Wall(string name, float x, float y, float z, float w, float h, float d) {
		GameObject wall = Go(name, null, x, y, z);
		wall.layer = 13;
		wall.AddComponent<BoxCollider>().size = new Vector3(w, h, d);
	}

	/// <summary>
	/// The GUI camera under its handler, rendering the GUI layer 11 only.
	/// </summary>
	static Camera GuiCamera() {
		// The handler's height of 1000 matches that of every page; its x follows the page shown,
		// starting at the loading page in NewGameMenu.
		GameObject handler = Go("GUICameraHandler", null, 0, 1000, 0);
		handler.layer = GUI;
		Camera gui = Go("GUICamera", handler, 0, 0, -10).AddComponent<Camera>();
		gui.orthographic = true;
		// An orthographic size of 10 shows 10 above and 10 below the camera, so the buttons at y
		// 8.5 and -8.5 near the page edges are still in view.
		gui.orthographicSize = 10;
		gui.cullingMask = 1 << GUI;
		return gui;
	}

	/// <summary>
	/// GameMenu with its clips, made after the pages, so that their Start has run when its own
	/// Start sends the first onWlot.
	/// </summary>
	static GameMenu NewGameMenu(Camera gui, MenuPage loading) {
		GameMenu menu = Go("GameMenu").AddComponent<GameMenu>();
		// Each clip's event is set at its own length, so onWylotEnd or onWlotEnd is called as that
		// fade ends.
		Clips(menu.gameObject, Clip("Fade In Long", 0.6f, 0.6f, "onWylotEnd"), Clip("Fade In", 0.3f, 0.3f, "onWylotEnd"), Clip("Fade Out", 0.3f, 0.3f, "onWlotEnd"));
		menu.FadeMaterials = new[] { Mat("Fade") };
		menu.GUICameraHandler = gui.transform.parent.gameObject;
		menu.GUICamera = gui;
		// The loading page is both the loading page and the page active first.
		menu.LoadingPage = menu.AktywneMenu = loading;
		// Moving the handler onto the loading page puts the GUI camera, 10 in front of the
		// handler, on it: slot 1 puts the handler at (100,1000,0).
		menu.GUICameraHandler.transform.position = loading.transform.position;
		return menu;
	}

	/// <summary>
	/// The pages, 100 apart on x so that the GUI camera at one page shows none of the others.
	/// </summary>
	static GameMenu Menu() {
		Camera gui = GuiCamera();
		GameObject handler = gui.transform.parent.gameObject;
		PointsPopup popup = Text(handler, "PointsPopup", "+{0} points", 0, 5).gameObject.AddComponent<PointsPopup>();
		popup.Text = popup.GetComponent<TextMesh>();
		popup.Emiter = popup.gameObject.AddComponent<ParticleEmitter>();
		Clips(popup.gameObject, Clip("Popup", 0.5f, 0.1f, "Emit"));

		GameObject photo = Go("PhotoCamera", null, 0, 18.5f, -145);
		Camera photoCam = photo.AddComponent<Camera>();
		photoCam.fieldOfView = 16;
		photoCam.cullingMask = ~(1 << GUI);
		photoCam.enabled = false;

		// Slots 0 to 9 put the ten pages at x 0 to 900, all made before NewGameMenu.
		MenuPage standby = StandbyPage(0), loading = LoadingPage(1), panel = PanelPage(2), inventory = InventoryPage(3, gui), themes = ThemesPage(4, gui), iap = IAPPage(5, gui);
		MenuPage credits = CreditsPage(6, gui), options = OptionsPage(7), help = HelpPage(8, gui), photoShoot = PhotoShootPage(9);
		GameMenu menu = NewGameMenu(gui, loading);
		menu.PhotoCamera = photoCam;
		// 320x480 with a 16-bit depth buffer.
		menu.PhotoTexture = new RenderTexture(320, 480, 16) { name = "PhotoTexture" };
		menu.MailTopic = "A photo of my aquarium";
		menu.MailText1 = new TextAsset("Look at my fish: {0}") { name = "MailText1" };
		menu.StandbyPage = standby;
		menu.PanelPage = panel;
		menu.InventoryPage = inventory;
		menu.ThemesPage = themes;
		menu.IAPPage = iap;
		menu.CreditsPage = credits;
		menu.OptionsPage = options;
		menu.HelpPage = help;
		menu.PhotoShootPage = photoShoot;
		return menu;
	}

	static MenuPage Page(string name, MenuState id, int slot) {
		// Go gets no parent here, so the GUI layer is set by hand; a page's children take it from
		// Go.
		GameObject g = Go(name, null, slot * Width, 1000, 0);
		g.layer = GUI;
		MenuPage page = g.AddComponent<MenuPage>();
		page.IdentyfikatorMenu = id;
		return page;
	}

	static MenuPage StandbyPage(int slot) {
		MenuPage page = Page("StandbyPage", MenuState.Standby, slot);
		GameObject g = page.gameObject;
		StandbyPage standby = g.AddComponent<StandbyPage>();
		standby.StandbyText = Text(g, "StandbyText", "", 0, 3);
		standby.WelcomeText = new TextAsset("Welcome to your own aquarium! Open the shop and buy your first tank to begin.");
		standby.AkwariumText = new TextAsset("Your tank is ready. Now buy a fish to live in it, from the first category of the shop.");
		standby.FishText = new TextAsset("Your fish has moved in! Give it some gravel to dig in and make it feel at home.");
		standby.GravelText = new TextAsset("Nice gravel. Your fish will be hungry soon, so buy some food in the shop too.");
		standby.FoodText = new TextAsset("Tap the food button, then tap the water to drop food for your fish. Buy a theme next.");
		standby.WelcomeTexts1 = new[] { "Good to see you again! Your fish swam a few circles while you were away." };
		standby.WelcomeTexts2 = new[] { "You were away for days and your fish is very hungry. Please feed it soon!" };
		standby.GUIClock = Quad(g, "GUIClock", 0, 8);
		// The standby page's exit leads to the main panel.
		standby.InventoryButton = ButtonAt(g, Buttons.Inventory, 0, -6);
		standby.ExitButton = ButtonAt(g, Buttons.MainPanel, 0, -8.5f);
		return page;
	}

	static MenuPage LoadingPage(int slot) {
		MenuPage page = Page("LoadingPage", MenuState.Loading, slot);
		page.gameObject.AddComponent<LoadingTextInGame>().LoadingText = Text(page.gameObject, "LoadingText", "", 0, 0);
		return page;
	}

	static MenuPage PanelPage(int slot) {
		MenuPage page = Page("PanelPage", MenuState.Panel, slot);
		GameObject g = page.gameObject;
		PanelPage panel = g.AddComponent<PanelPage>();
		panel.ShopButton = ButtonAt(g, Buttons.Inventory, -4.5f, -8.5f);
		panel.FoodButton = ButtonAt(g, Buttons.Food, -1.5f, -8.5f);
		// ButtonAt already gave the food button a material, so the icon set up here keeps it and
		// only takes the eight-cell layout.
		Switcher(panel.FoodButton);
		panel.MoveButton = ButtonAt(g, Buttons.MoveItem, 1.5f, -8.5f);
		panel.ThemesButton = ButtonAt(g, Buttons.ThemesSelector, 4.5f, -8.5f);
		panel.IAPButton = ButtonAt(g, Buttons.IAPMenu, -4.5f, 8.5f);
		panel.BuyFullButton = ButtonAt(g, Buttons.DemoBuyGame, 0, 8.5f);
		panel.CreditsButton = ButtonAt(g, Buttons.Credits, 4.5f, 8.5f);
		panel.NewItemMarker = Icon(Go("NewItemMarker", g, -4.5f, -7.3f));
		panel.FoodSelected = Quad(g, "FoodSelected", -1.5f, -7.3f);
		panel.MoveSelected = Quad(g, "MoveSelected", 1.5f, -7.3f);

		NewItemsPopup news = Go("NewItemsPopup", g, 0, 4).AddComponent<NewItemsPopup>();
		news.item1 = Text(news.gameObject, "item1", "", 1, 1);
		news.item2 = Text(news.gameObject, "item2", "", 1, -1);
		// Two rows, at y 1 and -1, each with an icon at x -3 and its text at x 1, with "and more"
		// under them at y -2.
		news.icon1 = Switcher(Go("icon1", news.gameObject, -3, 1));
		news.icon2 = Switcher(Go("icon2", news.gameObject, -3, -1));
		news.More = Text(news.gameObject, "More", "and more", 1, -2).gameObject;
		panel.NewItemsPopup = news.gameObject;

		NextItemPopup next = Go("NextItemPopup", g, 0, -3).AddComponent<NextItemPopup>();
		next.icon = Switcher(Go("icon", next.gameObject, -3, 0));
		// The three time texts share one spot, (1,0), beside the icon.
		next.InMinutes = Text(next.gameObject, "InMinutes", "in minutes", 1, 0).gameObject;
		next.InHours = Text(next.gameObject, "InHours", "in hours", 1, 0).gameObject;
		next.InDays = Text(next.gameObject, "InDays", "in days", 1, 0).gameObject;
		next.ProgressBar = Quad(next.gameObject, "ProgressBar", 0, -1);
		panel.NextItemPopup = next.gameObject;
		return page;
	}

	static MenuPage InventoryPage(int slot, Camera gui) {
		// the selector comes first, so that its Start has run when InventoryPage's Start fills it
		ShopSelector selector = Selector<ShopSelector>(null, "ShopSelector", slot * Width, 1000, 12, 10.5f);
		MenuPage page = Page("InventoryPage", MenuState.Inventory, slot);
		GameObject g = page.gameObject;
		selector.gameObject.layer = GUI;
		selector.transform.parent = g.transform;
		InventoryPage inventory = g.AddComponent<InventoryPage>();
		inventory.Points = Text(g, "Points", "{0}: {1} points", 0, 9.3f);
		inventory.NextItemFrame = Quad(g, "NextItemFrame", 0, 8.2f);
		inventory.NextItemPoints = Text(inventory.NextItemFrame, "NextItemPoints", "next item in {0} points", 1, 0);
		inventory.NextItemIcon = Switcher(Go("NextItemIcon", inventory.NextItemFrame, -4, 0));
		// Seven cells, one for each category button of the loop below.
		inventory.IkonkiKategori = new FastGUITextureC[7];
		inventory.IkonkiKategoriNewItem = new FastGUITextureC[7];
		// category buttons in the order of eKategorieSelectora, the index InventoryPage gives them
		Buttons[] categories = { Buttons.KategoriaRybie, Buttons.KategoriaKamienie, Buttons.KategoriaRosliny, Buttons.KategoriaDriftwood, Buttons.KategoriaBackdrops, Buttons.KategoriaZegary, Buttons.KategoriaWraki };
		for (int i = 0; i != 7; i++) {
			// x = -5.4 + 1.8i runs from -5.4 to 5.4; with colliders 1.6 wide, neighbouring buttons
			// leave a gap of 0.2.
			GameObject button = ButtonAt(g, categories[i], -5.4f + i * 1.8f, 6.5f);
			button.GetComponent<BoxCollider>().size = new Vector3(1.6f, 1.6f, 1);
			inventory.IkonkiKategori[i] = Icon(button);
			// Each category gets a second icon 0.6 above its button, sharing its layer.
			inventory.IkonkiKategoriNewItem[i] = Icon(Go("NewItem", button, 0, 0.6f));
		}
		// above the list, whose rows past the fifth run on down the page
		ButtonAt(g, Buttons.MainPanel, -5, 9.3f);
		ButtonAt(g, Buttons.ChangeName, 5, 9.3f);

		selector.MenuCamera = gui;
		selector.menu_page = page;
		// Rows are 2 apart, just over the 1.8 height of the ShopItem collider; items are 10 wide
		// inside the 12-wide selector.
		selector.dy = 2;
		selector.SelectorRoot = Go("SelectorRoot", selector.gameObject, 0, 4);
		GameObject item = Go("ShopItem");
		// The item prefab has no parent, so it is given the GUI layer by hand.
		item.layer = GUI;
		item.AddComponent<BoxCollider>().size = new Vector3(10, 1.8f, 1);
		ShopItem shopItem = item.AddComponent<ShopItem>();
		shopItem.Name = Text(item, "Name", "", 1, 0);
		shopItem.Status = Switcher(Go("Status", item, -4, 0));
		selector.ItemPrefab = Player.Asset(item);
		inventory.Selector = selector;
		return page;
	}

	static MenuPage ThemesPage(int slot, Camera gui) {
		MenuPage page = Page("ThemesPage", MenuState.ThemeSelector, slot);
		GameObject g = page.gameObject;
		ThemesPage themes = g.AddComponent<ThemesPage>();
		themes.SelectButton = ButtonAt(g, Buttons.SelectTheme, 0, -5);
		// Sits at (0,-5), the select button's spot.
		themes.MorePoints = Text(g, "MorePoints", "You need {0} points for this theme", 0, -5).gameObject;
		ThemeSelector selector = Selector<ThemeSelector>(g, "ThemeSelector", 0, 2, 13, 6);
		selector.MenuCamera = gui;
		selector.menu_page = page;
		selector.dx = 4;
		selector.SelectorRoot = Go("SelectorRoot", selector.gameObject, 0, 0);
		// Each selector gets its own ThemeItem prefab, since ThemeItemPrefab builds a new one per
		// call.
		selector.ItemPrefab = ThemeItemPrefab();
		themes.Selector = selector;
		ButtonAt(g, Buttons.MainPanel, 0, -8.5f);
		return page;
	}

	static GameObject ThemeItemPrefab() {
		GameObject item = Go("ThemeItem");
		item.layer = GUI;
		item.AddComponent<ThemeItem>().ThemeIcon = Quad(item, "ThemeIcon", 0, 0);
		return Player.Asset(item);
	}

	static MenuPage IAPPage(int slot, Camera gui) {
		MenuPage page = Page("IAPPage", MenuState.IAP, slot);
		GameObject g = page.gameObject;
		IAPPage iap = g.AddComponent<IAPPage>();
		// IAPListener finds IAPPage with GetComponent on its own object, so both must be on this
		// page.
		g.AddComponent<IAPListener>();
		iap.BuyButton = ButtonAt(g, Buttons.BuyIAP, 0, -5);
		iap.BuyButtonText = Text(iap.BuyButton, "BuyButtonText", "", 0, 0);
		IAPSelector selector = Selector<IAPSelector>(g, "IAPSelector", 0, 2, 13, 6);
		selector.MenuCamera = gui;
		selector.menu_page = page;
		selector.dx = 4;
		selector.SelectorRoot = Go("SelectorRoot", selector.gameObject, 0, 0);
		selector.ItemPrefab = ThemeItemPrefab();
		iap.Selector = selector;
		// The four arrays run parallel over nine indices; index 6 costs 2.99 and is the one
		// IAPListener records as "IAP Pack01", while any other index i found is recorded as "IAP
		// Item_" plus i.
		iap.IAPIcons = new Texture2D[9];
		iap.IAPProductIdentifiers = new string[9];
		iap.IAPProductIdentifiersHD = new string[9];
		iap.IAPPrices = new string[9];
		for (int i = 0; i != 9; i++) {
			iap.IAPIcons[i] = Tex("IAPIcon" + i);
			iap.IAPProductIdentifiers[i] = "example.studio.aquarium.item" + i;
			iap.IAPProductIdentifiersHD[i] = "example.studio.aquarium.hd.item" + i;
			iap.IAPPrices[i] = i == 6 ? "2.99" : "0.99";
		}
		ButtonAt(g, Buttons.MainPanel, 0, -8.5f);
		return page;
	}

	static MenuPage CreditsPage(int slot, Camera gui) {
		MenuPage page = Page("CreditsPage", MenuState.Credits, slot);
		GameObject g = page.gameObject;
		// Scroll at y 8, 2 high, travel up to 7, text starting at -6, with AutoScroll on.
		Scroll(g, gui, "CreditsScroll", 8, 2, 7, "CreditsText", "Made by a small studio.\nThanks for playing!", -6).AutoScroll = true;
		CreditsPage credits = g.AddComponent<CreditsPage>();
		credits.Options = ButtonAt(g, Buttons.Options, -3, 2);
		credits.SendEmail = ButtonAt(g, Buttons.SendEmail, 3, 2);
		ButtonAt(g, Buttons.MoreGames, -3, 0);
		ButtonAt(g, Buttons.Help, 3, 0);
		ButtonAt(g, Buttons.OnlineHelp, -3, -2);
		ButtonAt(g, Buttons.MainPanel, 0, -8.5f);
		// FillObjects runs after Options and SendEmail are set, so only the GameObject fields
		// still null get placeholder quads, all at (3,-2).
		FillObjects(credits, 3, -2);
		return page;
	}

	static MenuPage OptionsPage(int slot) {
		MenuPage page = Page("OptionsPage", MenuState.Options, slot);
		GameObject g = page.gameObject;
		OptionsPage options = g.AddComponent<OptionsPage>();
		// Each option's text is a child at the centre of its button.
		options.ClockText = Text(ButtonAt(g, Buttons.OptionClock, 0, 3), "ClockText", "", 0, 0);
		options.SoundText = Text(ButtonAt(g, Buttons.OptionSound, 0, 0), "SoundText", "", 0, 0);
		options.CameraText = Text(ButtonAt(g, Buttons.OptionCamera, 0, -3), "CameraText", "", 0, 0);
		ButtonAt(g, Buttons.MainPanel, 0, -8.5f);
		return page;
	}

	static MenuPage HelpPage(int slot, Camera gui) {
		MenuPage page = Page("HelpPage", MenuState.Help, slot);
		GameObject g = page.gameObject;
		// 25 lines from the top of the 15 high scroll: scrolled up by MaxY, its last line is at the bottom
		Scroll(g, gui, "VerticalScroll", 1, 15, 10, "HelpText", "Your fish earns points all the time,\neven while the game is closed, but\na hungry fish earns only half.\n\n"
			+ "Open the shop and buy items with\nyour points. Tap an item you own\nto sell it. A blinking mark tells\nyou that a new item is in the shop.\n\n"
			+ "Tap the food button, then tap the\nwater to drop food for your fish.\nFeed it when it is hungry, or it\ngrows grumpy and then sad.\n\n"
			+ "Tap the glass and your fish comes\nto see who is there; tap it many\ntimes and it hides. Hold your\nfinger on the glass and the fish\nfollows it around the tank.\n\n"
			+ "Tap the move button, then drag an\nitem to put it where you like.\n\nPick a theme on the themes page\nonce you have enough points.", 7.5f);
		ButtonAt(g, Buttons.MainPanel, 0, -8.5f);
		return page;
	}

	static MenuPage PhotoShootPage(int slot) {
		MenuPage page = Page("PhotoShootPage", MenuState.PhotoShoot, slot);
		page.gameObject.AddComponent<PhotoShootPage>();
		ButtonAt(page.gameObject, Buttons.MakePhoto, 0, -6);
		ButtonAt(page.gameObject, Buttons.MainPanel, 0, -8.5f);
		return page;
	}
	#endregion

	#region level 2
	/// <summary>
	/// DemoShop with items of the shop, and a menu of the loading page and the demo page, which
	/// also stands for the Standby page and the Panel.
	/// </summary>
	static void DemoTank() {
		// The demo builds the tank and the prefabs but no Shop, finger, themes or effects; the
		// camera Tank returns is not used.
		Tank();
		ItemPrefabs();
		DemoShop shop = Go("DemoShop").AddComponent<DemoShop>();
		shop.ryba = Item(2, "Goldfish", 1, eTypPrzedmiotu.Ryba, "Ryba");
		shop.piasek = Item(3, "White gravel", 2, eTypPrzedmiotu.Piasek, "Piasek");
		// Same ids, names and points as their Inventory entries, but new objects and not marked as
		// demo items.
		shop.tla = new[] { Item(30, "Blue backdrop", 20, eTypPrzedmiotu.Tlo, "TloBlue"), Item(31, "Reef backdrop", 200, eTypPrzedmiotu.Tlo, "TloReef") };
		string[] other = { "Kamien", "Wrak", "Zamek", "ZamekZloty", "RoslinaGreen", "RoslinaRed", "RoslinaTall", "Driftwood", "Zegar" };
		shop.Other = new Item_Shop[other.Length];
		// The other items get SaveIDs 100 to 108, no point cost and type WYBIERZMNIE, each named
		// after its prefab.
		for (int i = 0; i != other.Length; i++) shop.Other[i] = Item(100 + i, other[i], 0, eTypPrzedmiotu.WYBIERZMNIE, other[i]);

		Camera gui = GuiCamera();
		// The loading page keeps slot 1 at x 100 and the demo page takes slot 2 at x 200; slot 0
		// is left empty.
		MenuPage loading = LoadingPage(1), demo = Page("DemoPage", MenuState.DemoPage, 2);
		ButtonAt(demo.gameObject, Buttons.DemoBuyGame, 0, 2);
		ButtonAt(demo.gameObject, Buttons.DemoTrailer, 0, 0);
		ButtonAt(demo.gameObject, Buttons.DemoLater, 0, -2);
		GameMenu menu = NewGameMenu(gui, loading);
		// The demo page stands in for both the standby page and the panel.
		menu.StandbyPage = menu.PanelPage = demo;
	}
	#endregion

	#region helpers
	static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject g = new GameObject(name);
		if (parent != null) {
			g.layer = parent.layer;
			// A child takes its parent's layer, so a page's buttons, texts and quads all land on
			// the GUI layer.
			g.transform.parent = parent.transform;
		}
		// Set after parenting, so x, y and z are local to the parent, or world coordinates without
		// one.
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// A blank 4x4 texture carrying only a name.
	/// </summary>
	static Texture2D Tex(string name) { return new Texture2D(4, 4) { name = name }; }
	static Material Mat(string name) { return new Material((Shader)null) { name = name }; }

	static GameObject Quad(GameObject parent, string name, float x, float y) {
		// Quads sit at local z 0 on their parent.
		GameObject g = Go(name, parent, x, y);
		g.AddComponent<MeshRenderer>().sharedMaterial = Mat(name);
		return g;
	}
	static TextMesh Text(GameObject parent, string name, string text, float x = 0, float y = 0) {
		TextMesh t = Quad(parent, name, x, y).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}
	/// <summary>
	/// A quad of an icon strip of eight cells, one for each category, food colour or status.
	/// </summary>
	static FastGUITextureC Icon(GameObject g) {
		// Reuses a FastGUITextureC already on the object, so calling it on the same object twice
		// adds none; a material already set, such as a button's, is kept.
		FastGUITextureC icon = g.GetComponent<FastGUITextureC>() ?? g.AddComponent<FastGUITextureC>();
		if (!icon.renderer.sharedMaterial) icon.renderer.sharedMaterial = Mat(g.name);
		icon.Wymiary = new Vector2(1, 1);
		// Each cell is an eighth of the strip wide and the full strip high.
		icon.UvWidth = new Vector2(0.125f, 1);
		return icon;
	}
	static GUIIconSwitcher Switcher(GameObject g) {
		Icon(g);
		GUIIconSwitcher s = g.AddComponent<GUIIconSwitcher>();
		s.IconsStartUV = new Vector2[8];
		// Cell i starts at u = i*0.125: cell 3 starts at 0.375 and cell 7, the last, at 0.875.
		for (int i = 0; i != 8; i++) s.IconsStartUV[i] = new Vector2(i * 0.125f, 0);
		return s;
	}

	static GameObject ButtonAt(GameObject page, Buttons id, float x, float y) {
		// The button's object is named after its ButtonID and takes a 2.8x1.5 collider.
		GameObject g = Quad(page, id.ToString(), x, y);
		g.AddComponent<BoxCollider>().size = new Vector3(2.8f, 1.5f, 1);
		g.AddComponent<Button>().ButtonID = id;
		return g;
	}

	/// <summary>
	/// A component that a drag on its own collider moves.
	/// </summary>
	static T Selector<T>(GameObject page, string name, float x, float y, float w, float h) where T : Component {
		GameObject g = Go(name, page, x, y);
		// The collider is w by h by 1, centred on the object at (x, y) local to the page.
		g.AddComponent<BoxCollider>().size = new Vector3(w, h, 1);
		return g.AddComponent<T>();
	}

	/// <summary>
	/// A text, its lines running down from textY on the scroll, that a drag on the scroll's
	/// collider moves up and down within 0 and maxY.
	/// </summary>
	static VerticalScroll Scroll(GameObject page, Camera gui, string name, float y, float h, float maxY, string text, string words, float textY) {
		// Every scroll is 12 wide, centred on x 0 of its page.
		VerticalScroll scroll = Selector<VerticalScroll>(page, name, 0, y, 12, h);
		scroll.MenuCamera = gui;
		scroll.MaxY = maxY;
		scroll.Scrolled = Text(scroll.gameObject, text, words, 0, textY).gameObject;
		return scroll;
	}

	/// <summary>
	/// A plain object, named after the field, for every GameObject field still empty.
	/// </summary>
	static void FillObjects(Component c, float x, float y) {
		// GetFields returns only public instance fields, so private GameObject fields are left
		// empty.
		foreach (FieldInfo f in c.GetType().GetFields())
			if (f.FieldType == typeof(GameObject) && f.GetValue(c) == null) f.SetValue(c, Quad(c.gameObject, f.Name, x, y));
	}

	static AudioClip Sound(string name, float length) { return new AudioClip { name = name, length = length }; }

	static AnimationClip Clip(string name, float length, float eventTime = -1, string function = null) {
		AnimationClip clip = new AnimationClip { name = name, length = length };
		// An event is added only when a function is given; the default time of -1 is otherwise
		// unused.
		if (function != null) clip.AddEvent(new AnimationEvent { time = eventTime, functionName = function });
		return clip;
	}
	/// <summary>
	/// An Animation holding the clips; the first is its default clip.
	/// </summary>
	static Animation Clips(GameObject g, params AnimationClip[] clips) {
		Animation a = g.AddComponent<Animation>();
		a.playAutomatically = false;
		a.clips = clips;
		// The first clip becomes the default, so at least one clip must be passed, or indexing the
		// empty array throws.
		a.clip = clips[0];
		return a;
	}
	#endregion
}
