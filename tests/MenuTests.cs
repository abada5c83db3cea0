/*
 * Runs the whole player through Game on typed commands and checks the echoed output and the saved
 * PlayerPrefs. The checks cover the loading tip, the demo start, the first-start camera slide and
 * the GameMenu page switches. Each tap is followed by a one-second wait so the menu has finished
 * switching before it is inspected.
 */
using System.Linq;
using Xunit;

public class MenuTests {
	[Fact]
	public void LoadingScreenShowsAWrappedTipAndLoadsTheAquariumTwoSecondsLater() {
		// The waits add up to 0.1, 1.9 and 2.1 s, so loading level 1 between 1.9 and 2.1 s shows
		// only after the 0.2 wait.
		var g = new Game().Run("wait 0.1\nshow LoadingText\nwait 1.8\nwait 0.2\nshow LoadingPage");
		// Takes the quoted text of the first LoadingText line. A wrap appears in the output as the
		// two characters backslash and n, so the tip is split on those.
		string tip = g.Lines("LoadingText", "text")[0].Split("text \"")[1].TrimEnd('"');
		Assert.Contains("\\n", tip);
		Assert.All(tip.Split("\\n"), line => Assert.True(line.Length <= 40));
		// Only the output between the echoes of wait 1.8 and wait 0.2.
		Assert.DoesNotContain("level 1 loaded", g.After("wait 1.8").Split("> wait 0.2")[0]);
		Assert.Contains("level 1 loaded", g.After("wait 0.2"));
		Assert.Contains("text \"" + tip + "\"", g.After("show LoadingPage"));
		Assert.Equal("0", g.Pref("Demo"));
	}

	[Fact]
	public void DemoStartLoadsTheDemoTank() {
		var g = new Game().Run("wait 2.2", demo: true);
		Assert.Contains("level 2 loaded", g.Output);
		Assert.Equal("1", g.Pref("Demo"));
	}

	[Fact]
	public void FirstStartGoesFromLoadingToTheWelcomeOnStandby() {
		var g = new Game().Run("wait 2.1\nshow GUICameraHandler\nwait 1\nshow GUICameraHandler\nshow StandbyPage");
		var camera = g.Lines("GUICameraHandler (");
		// At 2.1 s the camera is at x 100, and one second later it is at 0.
		Assert.StartsWith("GUICameraHandler (100.0, 1000.0", camera[0]);
		Assert.StartsWith("GUICameraHandler (0.0, 1000.0", camera[1]);
		string standby = g.After("show StandbyPage");
		Assert.Contains("StandbyText", standby);
		Assert.Contains("Welcome", standby);
		Assert.Contains("button Inventory", standby);
		Assert.DoesNotContain("button MainPanel", standby);
		Assert.Equal("1", g.Pref("interaction_active"));
	}

	[Fact]
	public void EachButtonOpensItsPageAndThePanelFallsBackToStandby() {
		string[] steps = { "Credits", "Options", "MainPanel", "Help", "MainPanel", "MainPanel", "Inventory", "MainPanel" };
		string commands = "wait 3\ninspect GameMenu\n" + string.Concat(steps.Select(s => "tap " + s + "\nwait 1\ninspect GameMenu\nprefs\n"));
		var g = new Game("FirstTime", 1).Run(commands + "wait 5\ninspect GameMenu\ntap MainPanel\nwait 1\ninspect GameMenu\ninspect CreditsPage\n");
		var states = g.Lines("menu_state = ").Select(l => l.Split("= ")[1]).ToArray();
		// Trace: Panel at the start, then Credits and Options. MainPanel from Options or Help
		// returns to Credits, and from Credits or Inventory to the Panel. Five idle seconds on the
		// Panel fall to Standby, and MainPanel brings the Panel back.
		Assert.Equal(new[] { "Panel", "Credits", "Options", "Credits", "Help", "Credits", "Panel", "Inventory", "Panel", "Standby", "Panel" }, states);
		var interaction = g.Lines("interaction_active = ").Select(l => l.Split("= ")[1]).ToArray();
		// One value per prefs command, one after each step: it is 1 only after the steps that end
		// on the Panel.
		Assert.Equal(new[] { "0", "0", "0", "0", "0", "1", "0", "1" }, interaction);
		Assert.Contains("Aktywne = False", g.After("inspect CreditsPage"));
	}

	[Fact]
	public void TapWhileTheMenuSwitchesDoesNothing() {
		// Inventory is tapped during the switch to Credits with no wait, and it changes neither
		// the state nor the page.
		var g = new Game("FirstTime", 1).Run("wait 3\ntap Credits\ntap Inventory\nwait 1\ninspect GameMenu\ninspect CreditsPage");
		Assert.Contains("menu_state = Credits", g.After("inspect GameMenu"));
		Assert.Contains("Aktywne = True", g.After("inspect CreditsPage"));
	}
}
