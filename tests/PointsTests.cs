/*
 * Starts player runs from a saved date some minutes back and checks what the start makes of it.
 * The points grow with the minutes away at a rate that depends on the hunger, and the hunger, the
 * visit count and the date are rewritten. It also covers the one-time extra points, the
 * achievement codes in OFCommand, the count of unclean ends, sound on pause, and the wrapping of
 * loading tips through reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using Xunit;

public class PointsTests {
	/// <summary>
	/// PlayerPrefs of a player who comes back: the date MainLoop saved, minutes ago.
	/// </summary>
	static object[] Back(int minutes, params object[] more) {
		// Local time minutes back, split into the Data fields. The extra pairs follow in the same
		// flat key, value order that the Game constructor pairs up.
		DateTime then = DateTime.Now.AddMinutes(-minutes);
		return new object[] { "FirstTime", 1, "Data Year", then.Year, "Data Month", then.Month, "Data Day", then.Day, "Data Hour", then.Hour, "Data Minute", then.Minute }.Concat(more).ToArray();
	}

	[Fact]
	public void PointsGrowWithTheMinutesAwayAndShowInThePopup() {
		DateTime before = DateTime.Now;
		// Trace: 255 minutes away from 40 points gives 65, one point per full ten minutes at
		// hunger 100. The hunger grows by the minutes and DayVisits goes from 1 to 2.
		var g = new Game(Back(255, "Points", 40, "Status glod", 100, "Statistics_DayVisits", 1)).Run("wait 2.1\nprefs\nwait 1\nshow PointsPopup");
		string prefs = g.After("prefs");
		int minutes = int.Parse(g.Pref("MinutOdWlaczenia"));
		// The minute can turn over between Back and the start, so 254 to 256 are all accepted.
		Assert.InRange(minutes, 254, 256);
		Assert.Contains("Points = 65\n", prefs);
		Assert.Contains("Status glod = " + (100 + minutes) + "\n", prefs);
		Assert.Contains("Statistics_DayVisits = 2\n", prefs);
		// Data Minute is rewritten to the present. Readings before and after the run both count,
		// in case the minute changes during it.
		Assert.Contains(new[] { before, DateTime.Now }, t => prefs.Contains("Data Minute = " + t.Minute + "\n"));
		Assert.Contains("text \"+25 points\" emitted 1", g.After("show PointsPopup"));
		Assert.Equal("0", g.Pref("Popup"));
	}

	[Theory]
	[InlineData(5, 0, 40)]
	[InlineData(105, 0, 50)]
	[InlineData(105, 2900, 45)]
	[InlineData(105, 7200, 184)]
	[InlineData(-100, 0, 40)]
	public void UpdatePunktyCountsTheMinutesByTheMood(int minutes, int glod, int points) {
		DateTime before = DateTime.Now;
		// Cases: 5 minutes changes nothing. 105 minutes adds 10 at hunger 0 and 5 at hunger 2900,
		// while hunger 7200 ends at 184. A date in the future leaves the points at 40.
		var g = new Game(Back(minutes, "Points", 40, "Status glod", glod)).Run("wait 2.1");
		Assert.Equal(points.ToString(), g.Pref("Points"));
		// In the 5-minute case the saved minute stays as Back wrote it, so the check shifts the
		// clock back 5 minutes. Every other case rewrites it to the present.
		Assert.Contains(new[] { before, DateTime.Now }, t => (minutes == 5 ? t.AddMinutes(-5) : t).Minute.ToString() == g.Pref("Data Minute"));
	}

	[Fact]
	public void NoPointsGrowFromZeroAndExtraPointsComeOnce() {
		// With no Points key, 500 minutes away adds nothing and the key stays unset.
		Assert.Null(new Game(Back(500)).Run("wait 2.1").Pref("Points"));
		var g = new Game(Back(0, "Points", 10, "ExtraPoints", 1)).Run("wait 3\nshow PointsPopup");
		// With 0 minutes away, 10 plus 5000 gives 5010, and ExtraPoints is cleared to 0 so the
		// bonus comes only once.
		Assert.Equal("5010", g.Pref("Points"));
		Assert.Equal("0", g.Pref("ExtraPoints"));
		Assert.Contains("text \"+5000 points\"", g.Output);
	}

	[Theory]
	[InlineData("Statistics_Feed", 1, "9533")]
	[InlineData("Statistics_PlayWith", 1, "32773")]
	[InlineData("Statistics_DayVisits", 2, "32763")]
	[InlineData("Points", 1009, "32793")]
	[InlineData("Points", 4321, "32823")]
	[InlineData("Points", 12961, "32893")]
	[InlineData("Points", 51841, "32943")]
	public void AchievementsAreHandedOnInOFCommand(string key, int value, string achievement) {
		// A single saved value at its mark puts one UnlockAchievement line, with the code after
		// the bar, into OFCommand.
		Assert.Equal("UnlockAchievement|" + achievement, new Game(Back(0, key, value)).Run("wait 3").Pref("OFCommand"));
	}

	[Fact]
	public void AchievementsThatHoldTogetherAreHandedOnInTurn() {
		var g = new Game(Back(0, "Statistics_Feed", 1, "Points", 1009)).Run("wait 2.1\nprefs\nwait 1");
		// With two achievements due, the first is in OFCommand at 2.1 s, and the second replaces
		// it one second later.
		Assert.Contains("OFCommand = UnlockAchievement|9533\n", g.After("prefs"));
		Assert.Equal("UnlockAchievement|32793", g.Pref("OFCommand"));
	}

	[Fact]
	public void AThirdUncleanEndInARowBringsTheCrashReport() {
		// The same Game, and so the same PlayerPrefs file, is run again and again; Output holds
		// only the last run.
		var g = new Game(Back(0));
		g.Run("wait 2.5\nquit");
		Assert.Equal("1", g.Pref("QuitWasOK"));
		g.Run("wait 2.5\nkill");
		Assert.Equal("0", g.Pref("QuitWasOK"));
		// A run that is killed leaves QuitWasOK at 0, while a quit, or a pause before the kill,
		// leaves it at 1.
		g.Run("wait 2.5\npause\nkill");
		Assert.Equal("1", g.Pref("QuitWasOK"));
		Assert.Equal("0", g.Pref("ErrorCount"));
		// The first kill follows a clean end, so after three kills ErrorCount is 2.
		for (int i = 0; i != 3; i++) g.Run("wait 2.5\nkill");
		Assert.Equal("2", g.Pref("ErrorCount"));
		Assert.DoesNotContain("Crash Report", g.Output);
		// The third unclean end in a row brings ErrorCount to 3 and the alert within 0.5 s. The
		// next run finds the count at 0.
		g.Run("wait 0.5\nkill");
		Assert.Equal("3", g.Pref("ErrorCount"));
		Assert.Contains("[phone] alert \"Crash Report\"", g.Output);
		g.Run("wait 2.5");
		Assert.Equal("0", g.Pref("ErrorCount"));
	}

	[Fact]
	public void PauseStopsThePlayingSoundsAndResumePlaysThemAgain() {
		var g = new Game(Back(0, "Points", 20, "Item|71| Enabled", 1, "Item|80| Enabled", 1, "Bubbles Sound", 1)).Run("wait 3\ntap 160 300\npause\nshow Main Camera\nshow Babelki(Clone)\nresume\nshow Main Camera\nshow Babelki(Clone)");
		string[] camera = g.Lines("Main Camera ("), bubbles = g.Lines("Babelki(Clone) (");
		Assert.Contains("audio stopped", camera[0]);
		Assert.Contains("audio playing", camera[1]);
		// The camera's audio stops on pause and plays again on resume, while the bubbles show as
		// playing muted both times.
		Assert.All(bubbles, b => Assert.Contains("audio playing muted", b));
	}

	[Theory]
	[InlineData("Short tip.", "Short tip.")]
	[InlineData("Hold your finger on the glass and the fish will follow it.", "Hold your finger on the glass and the\nfish will follow it.")]
	[InlineData("A-very-long-word-with-hyphens-that-keeps-on-going-on", "A-very-long-word-with-hyphens-that-keeps-\non-going-on")]
	[InlineData("Abcdefghijklmnopqrstuvwxyzabcdefghijklmnopqrstu", "Abcdefghijklmnopqrstuvwxyzabcdefghijklmn\nopqrstu")]
	public void LoadingTipsWrapAtFortyCharacters(string text, string wrapped) {
		// WrapTxt is a non-public instance method, so it is called through reflection with a width
		// of 40. A word that would pass the width moves to the next line and the space before it
		// is dropped. The hyphen case breaks after a hyphen, and a run of letters with no space or
		// hyphen is cut after 40 characters.
		MethodInfo wrap = typeof(LoadingTextss).GetMethod("WrapTxt", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.Equal(wrapped, wrap.Invoke(new LoadingTextss(), new object[] { text, 40 }));
	}
}
