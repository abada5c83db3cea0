/*
 * Runs the player with WWW_BASE_URL pointing at a StudioServer on a loopback port, or at a
 * loopback address with no server started. It checks the options page, the credits and help pages,
 * the photo upload and mail, the fish name and the fetching of the bundle. Online always clears
 * the variable and stops the server afterwards, so a run without it stays offline.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Xunit;

public class StudioTests {
	/// <summary>
	/// Runs with the studio server stand-in on a free loopback port, or with the phone online and
	/// the server down.
	/// </summary>
	static Game Online(Game game, string commands, string folder, bool serverUp = true) {
		// Port 0 gives a free port, and its address is taken from server.Urls.
		WebApplication server = serverUp ? StudioServer.Start(0, folder) : null;
		Environment.SetEnvironmentVariable("WWW_BASE_URL", serverUp ? server.Urls.First() : "http://127.0.0.1:9");
		try {
			return game.Run(commands);
		} finally {
			Environment.SetEnvironmentVariable("WWW_BASE_URL", null);
			server?.StopAsync().Wait();
		}
	}
	static string Folder() {
		// A new temporary folder holds bundles/Resource.unity3d, whose text is the name the run
		// then shows as Bundle Fish(Clone).
		string folder = Directory.CreateTempSubdirectory().FullName;
		Directory.CreateDirectory(Path.Combine(folder, "bundles"));
		File.WriteAllText(Path.Combine(folder, "bundles", "Resource.unity3d"), "Bundle Fish\n");
		return folder;
	}
	const string Credits = "tap Credits\nwait 1\n";

	[Fact]
	public void OptionsFlipTheClockTheSoundAndTheCamera() {
		DateTime before = DateTime.Now;
		// Trace: Clock Type 0 shows 12h, and then 24h after the tap. The sound goes from ON to
		// OFF, and the camera from Follow to Static and then back to Follow. MainPanel from
		// Options returns to Credits.
		var g = new Game("FirstTime", 1, "Points", 100, "Item|70| Enabled", 1, "Item|71| Enabled", 1, "Clock Type", 0, "Camera Type", 0)
			.Run(ShopTests.Ready + Credits + "tap Options\nwait 1\nshow OptionsPage\ntap OptionClock\ntap OptionSound\ntap OptionCamera\nwait 0.5\nshow OptionsPage\nshow Babelki(Clone)\ninspect H1\ntap OptionCamera\nwait 0.5\nshow CameraText\ntap MainPanel\nwait 1\ninspect GameMenu");
		string[] pages = g.Output.Split("> show OptionsPage");
		Assert.Contains("\"12h\"", pages[1]);
		Assert.Contains("\"ON\"", pages[1]);
		Assert.Contains("\"Follow\"", pages[1]);
		Assert.Contains("\"24h\"", pages[2]);
		Assert.Contains("\"OFF\"", pages[2]);
		Assert.Contains("\"Static\"", pages[2]);
		Assert.Contains("audio playing muted", g.After("show Babelki(Clone)"));
		// With the 24-hour clock, H1 holds the tens digit of the hour.
		Assert.Contains(new[] { before, DateTime.Now }, t => g.After("inspect H1").Contains("cyferka = " + t.Hour / 10 + "\n"));
		Assert.Contains("\"Follow\"", g.After("show CameraText"));
		Assert.Equal(new[] { "1", "1", "0" }, new[] { g.Pref("Clock Type"), g.Pref("Bubbles Sound"), g.Pref("Camera Type") });
		Assert.Contains("menu_state = Credits", g.After("inspect GameMenu"));
	}

	[Fact]
	public void CreditsShowTheWebPagesAndHelpScrollsWithinItsBounds() {
		// The Credits text moves within a second, MoreGames and OnlineHelp each open a web page,
		// and the drags on HelpText are traced next.
		var g = new Game("FirstTime", 1).Run(ShopTests.Ready + Credits + "show CreditsText\nwait 1\nshow CreditsText\ntap MoreGames\ntap OnlineHelp\ntap Help\nwait 1\nshow HelpText\ndrag 160 400 160 250 1\nwait 1\nshow HelpText\ndrag 160 200 160 300 1\nwait 1\nshow HelpText\ndrag 160 200 160 700 1\nwait 1\nshow HelpText\ndrag 160 400 160 100 1\nwait 1\nshow HelpText\ntap MainPanel\nwait 1\ninspect GameMenu\ntap MainPanel\nwait 1\ninspect GameMenu");
		var credits = g.Lines("CreditsText (").Select(l => l.Split(", ")[1]).ToArray();
		Assert.NotEqual(credits[0], credits[1]);
		Assert.Equal(2, g.Lines("[phone] web page").Length);
		// The Help text stays between 1008.5 and 1018.5: the first upward drag leaves it at
		// 1008.5, the downward drags raise it to 1012.7 and then 1018.5, and a drag up brings it
		// back to 1008.5.
		Assert.Equal(new[] { "1008.5", "1008.5", "1012.7", "1018.5", "1008.5" }, g.Lines("HelpText (").Select(l => l.Split(", ")[1]));
		Assert.Equal(new[] { "Credits", "Panel" }, g.Lines("menu_state = ").Select(l => l.Split("= ")[1]));
	}

	[Fact]
	public void PhotoIsUploadedToTheStudioAndSentByMail() {
		string folder = Folder();
		DateTime before = DateTime.Now;
		var g = Online(new Game("FirstTime", 1), ShopTests.Ready + Credits + "tap SendEmail\nwait 1\ninspect PhotoCamera\ntap MakePhoto\nwait 1\ninspect PhotoCamera\ninspect GameMenu", folder);
		// The path in the mail body starts with the day's ddMMyyyy folder, and the file written
		// there begins with the PNG signature.
		string path = g.Lines("[phone] mail composer")[0].Split("Look at my fish: ")[1].TrimEnd('"');
		Assert.Contains(new[] { before, DateTime.Now }, t => path.StartsWith(t.ToString("ddMMyyyy") + "/"));
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(Path.Combine(folder, path)).Take(4));
		Assert.Contains("subject \"A photo of my aquarium\"", g.Output);
		// PhotoCamera is enabled on the photo page and disabled once the photo is taken.
		Assert.Equal(new[] { "True", "False" }, g.Output.Split("> inspect PhotoCamera").Skip(1).Select(s => s.Split("enabled = ")[1].Split('\n')[0]));
		Assert.Contains("menu_state = Panel", g.After("inspect GameMenu"));

		// With no server listening, no mail composer opens.
		var down = Online(new Game("FirstTime", 1), ShopTests.Ready + Credits + "tap SendEmail\nwait 1\ntap MakePhoto\nwait 1", folder, serverUp: false);
		Assert.DoesNotContain("[phone] mail composer", down.After("tap MakePhoto"));
	}

	[Fact]
	public void TypedFishNameIsSavedAndShownWithThePoints() {
		// The keyboard first offers the name Fish. The typed Nemo is saved, shown with the points
		// and offered the next time.
		var g = new Game("FirstTime", 1, "Points", 100).Run(ShopTests.Ready + "tap Inventory\nwait 1\ntap ChangeName\nwait 0.5\ntype Nemo\nwait 0.5\nshow Points\ntap ChangeName\nwait 0.5");
		Assert.Contains("[phone] keyboard opens with \"Fish\"", g.Output);
		Assert.Contains("text \"Nemo: 100 points\"", g.After("show Points"));
		Assert.Contains("[phone] keyboard opens with \"Nemo\"", g.After("show Points"));
		Assert.Equal("Nemo", g.Pref("Fish Name"));
	}

	[Fact]
	public void BundleIsFetchedOnceFiveSecondsAfterTheLevelWhenOnline() {
		// The level loads at about 2 s, so the bundle appears between 6.9 and 7.1 s. After three
		// more seconds there is still only one, and a run without the variable set fetches none.
		var g = Online(new Game("FirstTime", 1), "wait 6.9\nshow Bundle Fish(Clone)\nwait 0.2\nshow Bundle Fish(Clone)\nwait 3\nshow Bundle Fish(Clone)", Folder());
		string[] shows = g.Output.Split("> show Bundle Fish(Clone)");
		Assert.DoesNotContain("Bundle Fish(Clone) (", shows[1]);
		Assert.Single(shows[2].Split('\n'), l => l.StartsWith("Bundle Fish(Clone) ("));
		Assert.Single(shows[3].Split('\n'), l => l.StartsWith("Bundle Fish(Clone) ("));
		Assert.DoesNotContain("Bundle Fish(Clone) (", new Game("FirstTime", 1).Run("wait 8\nshow Bundle Fish(Clone)").Output);
	}
}
