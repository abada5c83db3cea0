/*
 * Drives the shop through taps on the Inventory page and through direct calls on Shop.instance
 * after a run, then checks the spawned objects, the text on the pages and the saved prefs. It
 * covers the first-run tutorial, buying, replacing and selling items, the new and next item
 * popups, plant growth, the clock, the review request and the achievement codes. It also covers
 * conflicts between item types, theme mode, the next and previous items, the queue of new items
 * and the mapping of each type to a category.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests {
	/// <summary>
	/// From the Panel: opens the shop, picks the category and taps the list's row (0 the first).
	/// </summary>
	static string Buy(string category, int row) {
		// Row 0 is at y 336 and each next row is 48 lower, so row 2 taps y 240. Tapping an owned
		// row sells the item, as the backdrop test shows.
		return "tap Inventory\nwait 1\ntap " + category + "\nwait 1\ntap 160 " + (336 - 48 * row) + "\nwait 1.5\n";
	}
	/// <summary>
	/// Goes back one page, as the menu switches in MenuTests do.
	/// </summary>
	const string Leave = "tap MainPanel\nwait 1\n";
	/// <summary>
	/// On the Panel once the start is over: the welcome back that may come 2 s after the level
	/// loads has come and gone.
	/// </summary>
	public const string Ready = "wait 5\ntap MainPanel\nwait 1\n";

	[Fact]
	public void FirstRunTutorialLeadsFromTheAquariumToTheTheme() {
		// With no prefs, the first run leads through the steps in turn. Each show StandbyPage
		// comes after one purchase, and each prefs follows the show after it.
		var g = new Game().Run("wait 3\ntap Inventory\nwait 1\ntap 160 336\nwait 1\nshow StandbyPage\nprefs\n"
			+ Leave + Buy("KategoriaRybie", 1) + "show StandbyPage\nshow PointsPopup\nprefs\n"
			+ Leave + Buy("KategoriaKamienie", 0) + "show StandbyPage\n"
			+ Leave + Buy("KategoriaRybie", 2) + "show StandbyPage\nprefs\n"
			+ Leave + Buy("KategoriaRybie", 3) + "show StandbyPage\n");
		// Index 0 is the output before the first show, so shows[1] follows the first purchase.
		string[] shows = g.Output.Split("> show StandbyPage");
		Assert.Contains("Your tank is ready", shows[1]);
		Assert.Contains("Your fish has moved in", shows[2]);
		Assert.Contains("text \"+1 points\"", shows[2]);
		Assert.Contains("Nice gravel", shows[3]);
		Assert.Contains("Tap the food button", shows[4]);
		// After the last step the tutorial is over: there is no StandbyText, and the page offers
		// MainPanel but not Inventory.
		Assert.DoesNotContain("StandbyText", shows[5]);
		Assert.Contains("button MainPanel", shows[5]);
		Assert.DoesNotContain("button Inventory", shows[5]);
		string[] prefs = g.Output.Split("> prefs");
		Assert.Contains("Points = 1\n", prefs[1]);
		Assert.Contains("FirstTime = 1\n", prefs[1]);
		Assert.Contains("Points = 2\n", prefs[2]);
		Assert.Contains("Theme Enabled = 1\n", prefs[2]);
		Assert.Contains("FoodTutorial = 1\n", prefs[3]);
		Assert.Equal("1", g.Pref("Item|7| Enabled"));
	}

	[Fact]
	public void ShopBuysReplacesAndSellsItemsAndTheyComeBackAtTheirSavedPlace() {
		// Item 30 is owned with a saved OverridePos_30 of 7.5, so TloBlue spawns at x 7.5. Row 1
		// of the backdrops, at y 288, is bought and replaces it. The second purchase of the same
		// row sells it.
		var g = new Game("FirstTime", 1, "Points", 500, "Item|30| Enabled", 1, "OverridePos_30", 7.5f)
			.Run(Ready + "show TloBlue(Clone)\ntap Inventory\nwait 1\nshow InventoryPage\ntap KategoriaBackdrops\nwait 1\ntap 160 288\nwait 1\nshow TloBlue(Clone)\nshow TloReef(Clone)\nprefs\n"
				+ Buy("KategoriaBackdrops", 1) + "show TloReef(Clone)\n");
		Assert.Contains("TloBlue(Clone) (7.5, 22.0, 63.0)", g.Output);
		Assert.Contains("text \"Fish: 500 points\"", g.After("show InventoryPage"));
		// Trace: 500 points and an item that opens at 5000 leave 4500 to go.
		Assert.Contains("text \"next item in 4500 points\"", g.After("show InventoryPage"));
		string bought = g.Output.Split("> show TloBlue(Clone)")[2];
		Assert.DoesNotContain("TloBlue(Clone) (", bought.Split("> show TloReef")[0]);
		Assert.Contains("TloReef(Clone) (", bought);
		Assert.Contains("Item|30| Enabled = 0", bought);
		// BuyPoints keeps the points held at the time of purchase, here 500.
		Assert.Contains("Item|31| BuyPoints = 500", bought);
		Assert.DoesNotContain("TloReef(Clone) (", g.After("show TloReef(Clone)"));
		Assert.Equal("0", g.Pref("Item|31| Enabled"));
	}

	[Fact]
	public void PanelNamesNewItemsAndTheNextOne() {
		// SaveUpdated with 60 points lists Aquarium and Goldfish as new, with a More control, and
		// gives the time to the next item in minutes, not hours.
		var g = new Game("FirstTime", 1, "Points", 60, "SaveUpdated", 1).Run("wait 3\nshow NewItemsPopup\nshow NextItemPopup");
		string news = g.After("show NewItemsPopup");
		Assert.Contains("text \"Aquarium\"", news);
		Assert.Contains("text \"Goldfish\"", news);
		Assert.Contains("More (", news);
		Assert.Contains("InMinutes (", g.After("show NextItemPopup"));
		Assert.DoesNotContain("InHours (", g.After("show NextItemPopup"));
	}

	[Fact]
	public void PlantGrowsWithThePointsSinceItWasBought() {
		// Bought at 100 points and now at 200, the plant is inspected with a localScale of (1, 2,
		// 1).
		var g = new Game("FirstTime", 1, "Points", 200, "Item|41| Enabled", 1, "Item|41| BuyPoints", 100).Run("wait 2.5\ninspect RoslinaGreen(Clone)");
		Assert.Contains("localScale = (1, 2, 1)", g.After("inspect RoslinaGreen(Clone)"));
	}

	[Fact]
	public void ClockShowsTheTimeAndTheGuiClockWhileOwned() {
		DateTime before = DateTime.Now;
		// Item 70 is owned and the clock is 24-hour. GUIClock is 1 at the first prefs, and row 0
		// of the clocks is tapped while owned, which sells it and leaves GUIClock at 0.
		var g = new Game("FirstTime", 1, "Points", 100, "Item|70| Enabled", 1, "Clock Type", 1).Run(Ready + "inspect H2\nprefs\n" + Buy("KategoriaZegary", 0) + "prefs");
		// H2 holds the ones digit of the hour. Either reading counts, in case the hour turns over.
		Assert.Contains(new[] { before, DateTime.Now }, t => g.After("inspect H2").Contains("cyferka = " + t.Hour % 10 + "\n"));
		Assert.Contains("GUIClock = 1", g.Output.Split("> prefs")[1]);
		Assert.Equal("0", g.Pref("GUIClock"));
	}

	[Fact]
	public void ReviewStarAllowsTheReviewRequestTenSecondsLater() {
		// The Buy steps end 1.5 s after the tap on the row, so the request comes between 9.5 and
		// 10.5 s after the purchase. A start that finds RatingsAskingAllowed already saved makes
		// the request within 12.5 s.
		var g = new Game("FirstTime", 1, "Points", 25).Run(Ready + Buy("KategoriaRybie", 6) + "wait 8\nwait 1");
		Assert.Equal("1", g.Pref("RatingsAskingAllowed"));
		Assert.DoesNotContain("review request", g.After("wait 8").Split("> wait 1\n")[0]);
		Assert.Contains("[phone] review request", g.After("wait 1"));
		var again = new Game("FirstTime", 1, "RatingsAskingAllowed", 1).Run("wait 12.5");
		Assert.Contains("[phone] review request", again.Output);
	}

	[Fact]
	public void ItemAchievementsAreHandedOnInOFCommand() {
		// The codes come one per purchase: the first is read after the stone, and the second has
		// replaced it after the plant.
		var g = new Game("FirstTime", 1, "Points", 120, "achiev_itme|41", 1, "achiev_itme|42", 1).Run(Ready + Buy("KategoriaKamienie", 2) + "prefs\n" + Buy("KategoriaRosliny", 2));
		Assert.Contains("OFCommand = UnlockAchievement|32813", g.After("prefs"));
		Assert.Equal("UnlockAchievement|32863", g.Pref("OFCommand"));
	}

	[Fact]
	public void BuyingTakesOutOnlyTheOwnedItemsOfAConflictingType() {
		// The run leaves Shop.instance alive, and BuyItem is then called directly. Of the six
		// owned items, 20 and 4 are taken out, and the other four stay.
		new Game("FirstTime", 1, "Points", 500, "Item|20| Enabled", 1, "Item|10| Enabled", 1, "Item|4| Enabled", 1, "Item|3| Enabled", 1, "Item|30| Enabled", 1, "Item|41| Enabled", 1).Run("wait 2.5");
		Shop shop = Shop.instance;
		shop.BuyItem(60);
		shop.BuyItem(51);
		shop.BuyItem(5);
		shop.BuyItem(42);
		// Runs one frame so that the objects destroyed by the purchases are gone before
		// FindObjectsOfType looks for them.
		Player.Frame();
		Assert.False(shop.isBought(20));
		Assert.False(shop.isBought(4));
		Assert.True(shop.isBought(10) && shop.isBought(3) && shop.isBought(30) && shop.isBought(41));
		Assert.True(shop.isBought(60) && shop.isBought(51) && shop.isBought(5) && shop.isBought(42));
		var hidePlaces = GameObject.FindObjectsOfType(typeof(HidePlace)).Select(o => o.name).ToArray();
		Assert.DoesNotContain("Driftwood(Clone)", hidePlaces);
		Assert.Contains("Kamien(Clone)", hidePlaces);
		// Buying 20 back takes 60 out in turn.
		shop.BuyItem(20);
		Assert.False(shop.isBought(60));
	}

	[Fact]
	public void ThemeModeBuysAndSellsBesideTheThemeAndItsFish() {
		new Game("FirstTime", 1, "Points", 4000, "Item|1| Enabled", 1, "Item|2| Enabled", 1, "Item|30| Enabled", 1, "Selected Theme", 1).Run("wait 2.5");
		// With Selected Theme 1, item 31 can be bought and then sold by a second BuyItem call.
		Shop.instance.BuyItem(31);
		Assert.True(Shop.instance.isBought(31));
		Shop.instance.BuyItem(31);
		Assert.False(Shop.instance.isBought(31));
	}

	[Theory]
	[InlineData(0, "Goldfish", null)]
	[InlineData(60, "Clock", "Red plant")]
	[InlineData(4999, "Golden castle", "Castle")]
	[InlineData(5000, null, null)]
	public void NextAndPreviousItemsFollowThePoints(int points, string next, string prev) {
		new Game().Run("wait 2.5");
		// Set after the run so it is the only input. Trace: 0 gives Goldfish as next with no
		// previous item, 60 gives Clock and Red plant, 4999 gives Golden castle and Castle, and
		// 5000 gives neither.
		SaveGame.Points = points;
		Assert.Equal(next, Shop.instance.getNextShopItem()?.Nazwa);
		Assert.Equal(prev, Shop.instance.getPrevShopItem()?.Nazwa);
	}

	[Fact]
	public void ItemsOpenedBeforeTheSaveUpdateAreNotNewButLaterOnesAre() {
		// Items opened by the 60 points at the start are not queued. Raising the points to 100
		// queues the newly opened items in order and sets NewItem, and OnLeave marks item 70 as
		// New 2 and clears NewItem.
		new Game("FirstTime", 1, "Points", 60).Run("wait 2.5");
		Assert.Equal(0, NewItemQueue.instance.GetItemsNo());
		Assert.Equal(0, PlayerPrefs.GetInt("NewItem"));
		SaveGame.Points = 100;
		Shop.instance.UpdateNewItems();
		Assert.Equal(new[] { "Clock", "Citron food", "Stone of love" }, new[] { NewItemQueue.instance.getItem(), NewItemQueue.instance.getItem(), NewItemQueue.instance.getItem() }.Select(i => i.Nazwa));
		Assert.Equal(1, PlayerPrefs.GetInt("NewItem"));
		Shop.instance.OnLeave();
		Assert.Equal(2, PlayerPrefs.GetInt("Item|70| New"));
		Assert.Equal(0, PlayerPrefs.GetInt("NewItem"));
	}

	[Theory]
	[InlineData(eTypPrzedmiotu.Akwarium, 0)]
	[InlineData(eTypPrzedmiotu.Babelki, 0)]
	[InlineData(eTypPrzedmiotu.Jedzenie, 0)]
	[InlineData(eTypPrzedmiotu.Ryba, 0)]
	[InlineData(eTypPrzedmiotu.Themes, 0)]
	[InlineData(eTypPrzedmiotu.Kamien, 1)]
	[InlineData(eTypPrzedmiotu.Piasek, 1)]
	[InlineData(eTypPrzedmiotu.Roslina, 2)]
	[InlineData(eTypPrzedmiotu.Driftwood, 3)]
	[InlineData(eTypPrzedmiotu.Tlo, 4)]
	[InlineData(eTypPrzedmiotu.Zegar, 5)]
	[InlineData(eTypPrzedmiotu.Ornament, 6)]
	[InlineData(eTypPrzedmiotu.WYBIERZMNIE, -1)]
	public void EachTypeBelongsToOneCategory(eTypPrzedmiotu typ, int category) {
		// Each of the categories 0 to 6 is asked through isThisType. Single fails if a type
		// belongs to two categories, and DefaultIfEmpty gives -1 when a type belongs to none, as
		// WYBIERZMNIE does.
		Item_Shop item = new GameObject().AddComponent<Item_Shop>();
		item.Typ = typ;
		Assert.Equal(category, Enumerable.Range(0, 7).Where(c => new Shop().isThisType(c, item)).DefaultIfEmpty(-1).Single());
	}
}
