/*
 * Checks the themes page: which themes can be chosen, how many points each needs, how choosing one
 * reloads the tank, and what each theme adds to water, fish and props. Choose builds the swipe
 * script, Owned seeds the base prefs with item 30 also owned, and Bought pays through StoreTests
 * before choosing a theme. Output is split on the echoed "> show" commands, so index 1 is the
 * first dump after the start.
 */
using System.Linq;
using Xunit;

public class ThemeTests {
	/// <summary>
	/// Opens the themes page and drags the selection that many themes to the right.
	/// </summary>
	public static string Choose(int steps) {
		// Each step is a 60 px drag to the left, from x 220 to 160 on row 288, with 0.5 s to
		// settle.
		return "tap ThemesSelector\nwait 1.5\n" + string.Concat(Enumerable.Repeat("drag 220 288 160 288 0.5\nwait 0.5\n", steps)) + "show ThemesPage\n";
	}
	static object[] Owned(params object[] more) {
		return new object[] { "FirstTime", 1, "Item|1| Enabled", 1, "Item|2| Enabled", 1, "Item|80| Enabled", 1, "Item|30| Enabled", 1 }.Concat(more).ToArray();
	}
	/// <summary>
	/// With the store paid: buys the IAP theme (4 to 8: IAP Item_1 to 5), chooses it, the fifth on
	/// the Themes page, then runs the commands in the tank that has reloaded in it 0.3 s before.
	/// </summary>
	static Game Bought(int theme, string commands, params object[] prefs) {
		// theme - 3 maps themes 4 to 8 onto IAP items 1 to 5, and Points 100 is added after the
		// caller's prefs.
		return StoreTests.Paid(new Game(Owned(prefs.Concat(new object[] { "Points", 100 }).ToArray())), ShopTests.Ready + StoreTests.BuyIAP(theme - 3) + Choose(4) + "tap SelectTheme\nwait 2\n" + commands);
	}

	[Fact]
	public void SelectingAnOpenThemeReloadsTheTankInItsMode() {
		// pages[1] opens on theme 0, the drag from 220 to 100 shows theme 2 (pages[2]), and the
		// drag back to 220 shows theme 1 (pages[3]), which 4000 points can open.
		var g = new Game(Owned("Points", 4000)).Run(ShopTests.Ready + "show PanelPage\n" + Choose(0) + Choose(0).Replace("tap ThemesSelector\nwait 1.5\n", "drag 220 288 100 288 1\nwait 0.5\n")
			+ "drag 160 288 220 288 0.5\nwait 0.5\nshow ThemesPage\ntap SelectTheme\nwait 3.5\nshow\n");
		Assert.Contains("button ThemesSelector", g.After("show PanelPage").Split(">")[1]);
		string[] pages = g.Output.Split("> show ThemesPage");
		// The texture lines give the listed themes in order.
		Assert.Equal(new[] { "PlainTank", "Coral", "Ice", "Space" }, pages[1].Split("texture ").Skip(1).Select(t => t.Split('\n')[0]));
		Assert.DoesNotContain("SelectTheme (", pages[1]);
		Assert.Contains("text \"You need 5000 points for this theme\"", pages[2]);
		Assert.DoesNotContain("SelectTheme (", pages[2]);
		Assert.Contains("SelectTheme (", pages[3]);
		string tank = g.After("show");
		// Choosing the theme reloads level 1 with Coral, the fish and the finger, but without
		// TloBlue.
		Assert.Contains("level 1 loaded", g.After("tap SelectTheme"));
		Assert.Contains("\nCoral(Clone) (", tank);
		Assert.Contains("\nRyba(Clone) (", tank);
		Assert.Contains("\nPalec(Clone) (", tank);
		Assert.DoesNotContain("\nTloBlue(Clone) (", tank);
		Assert.Equal("1", g.Pref("Selected Theme"));
	}

	[Fact]
	public void ThemeModeHidesTheShopKeepsTheFishCalmAndEntryZeroBringsThePlainTankBack() {
		// Theme 1 with hunger 8000 keeps the body on Orange_1, and the rightward drag moves back
		// to entry 0.
		var g = new Game(Owned("Points", 4000, "Selected Theme", 1, "Status glod", 8000)).Run(ShopTests.Ready + "show PanelPage\nshow Body\n" + Choose(0) + "drag 100 288 220 288 1\nwait 0.5\ntap SelectTheme\nwait 3.5\nshow\n");
		// The panel dump is cut at the next echoed command.
		string panel = g.After("show PanelPage").Split("> show Body")[0];
		Assert.Contains("button ThemesSelector", panel);
		Assert.DoesNotContain("button Inventory", panel);
		Assert.DoesNotContain("button Food", panel);
		Assert.Contains("texture Orange_1", g.After("show Body"));
		Assert.Contains("\nTloBlue(Clone) (", g.After("show"));
		Assert.Contains("\nAkwarium(Clone) (", g.After("show"));
		Assert.Equal("0", g.Pref("Selected Theme"));
	}

	[Theory]
	[InlineData(1, 2999, "3000")]
	[InlineData(1, 3000, null)]
	[InlineData(2, 4999, "5000")]
	[InlineData(3, 8999, "9000")]
	[InlineData(3, 9000, null)]
	[InlineData(4, 2, null)]
	public void ThemesNeedTheirPoints(int theme, int points, string needed) {
		// Themes 1 to 3 need only points, while theme 4 first needs IAP item 1 bought; the rows
		// check each side of the 3000 and 9000 limits.
		var g = theme < 4 ? new Game(Owned("Points", points)).Run(ShopTests.Ready + Choose(theme)) : StoreTests.Paid(new Game(Owned("Points", points)), ShopTests.Ready + StoreTests.BuyIAP(1) + Choose(theme));
		string page = g.After("show ThemesPage");
		if (needed == null) Assert.Contains("SelectTheme (", page);
		else Assert.Contains("You need " + needed + " points", page);
		// A page shows exactly one of SelectTheme or MorePoints.
		Assert.True(page.Contains("SelectTheme (") != page.Contains("MorePoints ("));
	}

	[Fact]
	public void SelectionStaysWithinTheListedThemes() {
		var g = new Game(Owned("Points", 9000)).Run(ShopTests.Ready + Choose(0) + "drag 100 288 300 288 1\nwait 1\ninspect ThemeSelector\ndrag 300 288 10 288 1\ndrag 300 288 10 288 1\nwait 1\ninspect ThemeSelector");
		var selected = g.Lines("selected_item = ").Select(l => l.Split("= ")[1]).ToArray();
		// A drag past the left end stays at 0, and two long drags to the right stop at 3, the last
		// theme that points alone can open.
		Assert.Equal(new[] { "0", "3" }, selected);
	}

	[Fact]
	public void ThemesTintTheWaterDressTheFishAndBringTheirOwnPlay() {
		var plain = new Game(Owned("Points", 100)).Run("wait 3\ninspect Water\nshow Glitter");
		// The plain tank leaves ColorMixer off and Glitter not emitting, while theme 7 makes
		// Glitter emit.
		Assert.Contains("ColorMixer\n  enabled = False", plain.After("inspect Water"));
		Assert.DoesNotContain("emitting", plain.After("show Glitter"));
		Assert.Contains("Glitter (0.0, 30.0, 40.0) emitting", Bought(7, "wait 1.2\nshow Glitter").After("show Glitter"));

		var military = Bought(8, "wait 2.7\nshow Water\nshow Body\ntap 160 385\ntap 160 385\nshow Bomb(Clone)\nwait 4\nshow Bomb(Clone)\nwait 4.5\nshow Bomb(Clone)\ntap 160 226\nwait 0.3\nshow Torpedo(Clone)", "Camera Type", 1);
		Assert.Contains("_Color RGBA", military.After("show Water"));
		Assert.Contains("texture Military", military.After("show Body"));
		string[] bombs = military.Output.Split("> show Bomb(Clone)");
		// Two taps give only one Bomb line at y 4x; by bombs[2] it shows a Boom that has emitted,
		// by bombs[3] it is gone, and a tap at 160 226 spawns a Torpedo.
		Assert.Single(military.Lines("Bomb(Clone) (0.0, 4"));
		Assert.Contains("Boom (", bombs[2]);
		Assert.Contains("emitted 1", bombs[2].Split("Boom (")[1]);
		Assert.DoesNotContain("Bomb(Clone) (", bombs[3]);
		Assert.Contains("Torpedo(Clone) (", military.After("show Torpedo(Clone)"));

		var newYear = Bought(6, "wait 0.7\nshow NewYear(Clone)\nwait 2\nshow NewYear(Clone)\nsend NewYear(Clone) RunFireWorks\nwait 3\nsend NewYear(Clone) StopFireWorks\nshow NewYear(Clone)\nwait 3\nshow NewYear(Clone)");
		string[] shows = newYear.Output.Split("> show NewYear(Clone)");
		Assert.DoesNotContain("playing", shows[1]);
		// Before the fireworks the Glow texture offset is y 0.5 and nothing plays; after 2 s
		// Fajerwerki plays and the offset is 0.
		Assert.Contains("Glow (0.0, 32.0, 63.0) _MainTex offset (0.0, 0.5)", shows[1]);
		Assert.Contains("playing Fajerwerki", shows[2]);
		Assert.Contains("Glow (0.0, 32.0, 63.0) _MainTex offset (0.0, 0.0)", shows[2]);
		Assert.DoesNotContain("Source1 (0.0, 22.0, 63.0) emitted 0", shows[3]);
		// After StopFireWorks the Source part of the dump does not change over the next 3 s.
		Assert.Equal(shows[3].Split("Source")[1], shows[4].Split("Source")[1]);
	}
}
