/*
 * Runs the player with the store's payment flag set through reflection and WWW_BASE_URL set, then
 * checks the demo tank, the limits on demo mode, in-app purchases and their order of store
 * messages, the IAP button and the selection bounds. The Paid helper must wrap any run that buys,
 * and it restores both settings afterwards so later tests start with payments off.
 */
using System;
using System.Linq;
using System.Reflection;
using Xunit;

public class StoreTests {
	/// <summary>
	/// Runs with the store stand-in turned to paid (by test code alone) and the phone online.
	/// </summary>
	public static Game Paid(Game game, string commands, bool iPad = false, bool paid = true) {
		// paymentsAllowed is private and static, so it is set through reflection with a null
		// target.
		FieldInfo payments = typeof(StoreKitBinding).GetField("paymentsAllowed", BindingFlags.NonPublic | BindingFlags.Static);
		payments.SetValue(null, paid);
		Environment.SetEnvironmentVariable("WWW_BASE_URL", "http://127.0.0.1:9");
		try {
			return game.Run(commands, iPad: iPad);
		} finally {
			// This runs in finally, so a run that throws still leaves payments off and the
			// variable unset.
			payments.SetValue(null, false);
			Environment.SetEnvironmentVariable("WWW_BASE_URL", null);
		}
	}
	/// <summary>
	/// From the Panel, with the store paid: buys the item in that slot of the IAP page (0 the first
	/// listed); the store has answered when the Panel is back.
	/// </summary>
	public static string BuyIAP(int slot) {
		// Each 0.5 s drag from x 220 to 160 moves the selection one item on, so slot 2 drags twice
		// before BuyIAP.
		return "tap IAPMenu\nwait 1.5\n" + string.Concat(Enumerable.Repeat("drag 220 288 160 288 0.5\nwait 0.5\n", slot)) + "tap BuyIAP\nwait 1\n";
	}
	/// <summary>
	/// The demo start, then DemoLater to level 1 in demo mode.
	/// </summary>
	const string Later = "wait 3\ntap DemoLater\nwait 4.5\n";

	[Fact]
	public void DemoTankFillsUpAndItsButtonsLeadOn() {
		// A fixed seed makes the random fill of the demo tank the same on each run.
		UnityEngine.Random.seed = 4;
		var g = new Game().Run("wait 2.1\nshow\n" + string.Concat(Enumerable.Repeat("wait 2\nshow\n", 4)) + "tap DemoBuyGame\nwait 0.2\ntap DemoTrailer\nwait 0.2\ntap DemoLater\nwait 3", demo: true);
		string[] shows = g.Output.Split("> show\n").Skip(1).ToArray();
		// A newline is put before each show so that the item names match only at the start of a
		// line.
		Assert.All(new[] { "Ryba(Clone) (", "Piasek(Clone) (", "Tlo" }, item => Assert.Contains("\n" + item, "\n" + shows[0]));
		string[] other = { "Wrak", "Zamek", "ZamekZloty", "RoslinaGreen", "RoslinaRed", "RoslinaTall", "Driftwood", "Zegar" };
		var counts = shows.Select(s => other.Count(o => s.Contains("\n" + o + "(Clone) ("))).ToArray();
		Assert.Equal(0, counts[0]);
		// Zip pairs each count with the one before it, so each show adds at most one item, and the
		// last show holds 1 to 3.
		Assert.All(counts.Skip(1).Zip(counts), c => Assert.InRange(c.First - c.Second, 0, 1));
		Assert.InRange(counts.Last(), 1, 3);
		Assert.Contains("[phone] opens", g.After("tap DemoBuyGame"));
		Assert.Contains("[phone] web page", g.After("tap DemoTrailer"));
		Assert.Contains("level 1 loaded", g.After("tap DemoLater"));
	}

	[Fact]
	public void DemoLimitsTheShopThePanelAndTheCredits() {
		var g = new Game("FirstTime", 1, "Points", 4950, "Item|2| Enabled", 1).Run(Later + "show PanelPage\ntap DemoBuyGame\nwait 0.5\ntap Inventory\nwait 1.5\ninspect Status\nshow InventoryPage\ntap 160 144\nwait 1\ntap 160 240\nwait 1\ntap MainPanel\nwait 1\ntap Credits\nwait 1\nshow CreditsPage", demo: true);
		string panel = g.After("show PanelPage").Split("> tap")[0];
		Assert.Contains("button DemoBuyGame", panel);
		Assert.DoesNotContain("button IAPMenu", panel);
		Assert.DoesNotContain("button ThemesSelector", panel);
		Assert.DoesNotContain("NextItemPopup", panel);
		Assert.Contains("[phone] opens", g.After("tap DemoBuyGame"));
		// The first digit of the first five IconID values on the Status object.
		Assert.Equal(new[] { "0", "1", "0", "0", "2" }, g.After("inspect Status").Split("> show")[0].Split("IconID = ").Skip(1).Select(v => v[0].ToString()).Take(5));
		Assert.Contains("Item|2| Enabled", string.Join(",", g.Prefs.Keys));
		Assert.Null(g.Pref("Item|80| Enabled"));
		Assert.Equal("1", g.Pref("Item|4| Enabled"));
		Assert.DoesNotContain("NextItemFrame", g.After("show InventoryPage").Split("> tap")[0]);
		// Only the lines indented by two spaces under CreditsPage, by their first word.
		var shown = g.After("show CreditsPage").Split('\n').Where(l => l.StartsWith("  ")).Select(l => l.Trim().Split(' ')[0]);
		Assert.Equal(new[] { "CreditsScroll", "CreditsText", "MoreGames", "Help", "OnlineHelp", "MainPanel" }, shown);
	}

	[Fact]
	public void InAppPurchaseThroughThePaidStoreRecordsTheProductAndOpensItsTheme() {
		string commands = ShopTests.Ready + "tap IAPMenu\nwait 1.5\nshow IAPSelector\nshow BuyButtonText\ndrag 300 288 60 288 1\ndrag 300 288 60 288 1\nwait 1\nshow BuyButtonText\ntap MainPanel\nwait 1\n"
			+ BuyIAP(2) + "inspect GameMenu\nprefs\ntap IAPMenu\nwait 1.5\nshow IAPSelector\ntap MainPanel\nwait 1\n" + ThemeTests.Choose(4) + "tap SelectTheme\nwait 3.5\nshow Body";
		var g = Paid(new Game("FirstTime", 1, "Points", 100, "Item|1| Enabled", 1, "Item|2| Enabled", 1), commands);
		// For each show IAPSelector, this collects the rest of each texture IAPIcon line up to the
		// next show, joined by commas. After slot 2 is bought, it is dropped from the second list.
		string[] lists = g.Output.Split("> show IAPSelector").Skip(1).Select(s => string.Join(",", s.Split("> show")[0].Split("texture IAPIcon").Skip(1).Select(i => i.Split('\n')[0].Trim()))).ToArray();
		Assert.Equal(new[] { "0,1,2,3,4,5,7,8,6", "0,1,3,4,5,7,8,6" }, lists);
		// The first price is read before any drag and the second after two drags to the left.
		Assert.Equal(new[] { "Buy $0.99", "Buy $2.99" }, g.Lines("BuyButtonText (").Select(l => l.Split('"')[1]));
		string buy = g.After("tap BuyIAP");
		string[] answers = { "[phone] wait view \"Please Wait...\"", "[phone] store product request example.studio.aquarium.item0,example.studio.aquarium.item1,", "[phone] store products example.studio.aquarium.item0,",
			"[phone] store purchase example.studio.aquarium.item2 x 1", "[phone] store purchase of example.studio.aquarium.item2 succeeded", "[phone] wait view hidden" };
		// Every message is found, and the offsets rise, so they appear in this order.
		int[] at = answers.Select(a => buy.IndexOf(a)).ToArray();
		Assert.DoesNotContain(-1, at);
		Assert.Equal(at.OrderBy(i => i), at);
		Assert.Contains("IAP Item_2 = 1\n", g.After("prefs"));
		Assert.Contains("Buy IAP = example.studio.aquarium.item2\n", g.After("prefs"));
		Assert.Contains("menu_state = Panel", g.After("inspect GameMenu"));
		// The fifth texture after the ThemesPage show.
		Assert.Equal("Zombie", g.After("show ThemesPage").Split("texture ")[5].Split('\n')[0]);
		Assert.Contains("level 1 loaded", g.After("tap SelectTheme"));
		Assert.Contains("texture Zombie", g.After("show Body"));
		Assert.Equal("5", g.Pref("Selected Theme"));

		// The iPad run buys the hd product of slot 0 and records IAP Item_0.
		var iPad = Paid(new Game("FirstTime", 1, "Points", 100), ShopTests.Ready + BuyIAP(0), iPad: true);
		Assert.Contains("[phone] store purchase of example.studio.aquarium.hd.item0 succeeded", iPad.Output);
		Assert.Equal("1", iPad.Pref("IAP Item_0"));
	}

	[Fact]
	public void PurchaseThatTheStoreRefusesRecordsNothing() {
		// Without Paid, payments stay off, so HandleIAP fails and hides the wait view. No key
		// starting with IAP is saved.
		var g = new Game("FirstTime", 1, "Points", 100).Run(ShopTests.Ready + "send IAPPage OpenIAP\nsend IAPPage HandleIAP BuyIAP\nwait 1");
		Assert.Contains(" failed: payments are not allowed\n[phone] wait view hidden", g.Output);
		Assert.DoesNotContain(g.Prefs.Keys, k => k.StartsWith("IAP "));
	}

	[Fact]
	public void GoToStoreOpensTheStoresAddress() {
		Assert.Contains("[phone] opens http://", new Game().Run("wait 2.5\nsend GlobalGameDataxx GoToStore").After("send GlobalGameDataxx GoToStore"));
	}

	[Theory]
	[InlineData(true, 100, false, true)]
	[InlineData(false, 100, false, false)]
	[InlineData(true, 1, false, false)]
	[InlineData(true, 100, true, false)]
	public void IAPButtonNeedsTheStorePointsAndSomethingLeftToBuy(bool paid, int points, bool allBought, bool shown) {
		// Cases: the button needs payments on and enough points (100 is enough, 1 is not), and it
		// goes away once all nine slots have been bought through slot 0. The Credits check proves
		// the page was shown.
		var g = Paid(new Game("FirstTime", 1, "Points", points), (allBought ? ShopTests.Ready + string.Concat(Enumerable.Repeat(BuyIAP(0), 9)) : "wait 3.5\n") + "show PanelPage", paid: paid);
		Assert.Contains("button Credits", g.After("show PanelPage"));
		Assert.Equal(shown, g.After("show PanelPage").Contains("button IAPMenu"));
		// Without Paid there is no IAPMenu button to show.
		Assert.DoesNotContain("button IAPMenu", new Game("FirstTime", 1, "Points", 100).Run("wait 3.5\nshow IAPMenu").After("show IAPMenu"));
	}

	[Fact]
	public void IAPSelectionStaysWithinTheListedItems() {
		var g = Paid(new Game("FirstTime", 1, "Points", 100), ShopTests.Ready + "tap IAPMenu\nwait 1.5\ndrag 40 288 300 288 1\nwait 1\ninspect IAPSelector\ndrag 300 288 10 288 1\ndrag 300 288 10 288 1\ndrag 300 288 10 288 1\nwait 1\ninspect IAPSelector");
		// A drag to the right from the first item leaves 0, and three long drags to the left end
		// at -8.
		Assert.Equal(new[] { "0", "-8" }, g.Lines("selected_item = ").Select(l => l.Split("= ")[1]));
	}
}
