/*
 * Tests that play the game through text commands such as tap, drag, orient, shake, wait, send,
 * show and inspect given to Game.Run, then check the lines it printed. The last three tests
 * instead add a component to a new GameObject after a short Run, call its build methods directly
 * and check the mesh it produced.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DeviceTests {
	/// <summary>
	/// Parses the x coordinate from the i-th printed line that matches name + " (". For example,
	/// "Wrak(Clone) (12.0, 5.0, 40.0)" gives 12. The index counts every such line in the whole
	/// output, so it depends on the order of the show commands.
	/// </summary>
	static float X(Game g, string name, int i) { return float.Parse(Regex.Match(g.Lines(name + " (")[i], @"\((-?[\d.]+),").Groups[1].Value); }

	[Fact]
	public void TurningThePhoneTurnsTheScreenThePlatformTheLayoutsAndTheCamera() {
		// The drag runs from 326,78 to 390,78 over one second while the phone is in landscape.
		// Then Save is sent to the placed wreck before the phone is turned back.
		var g = new Game("FirstTime", 1, "Item|60| Enabled", 1, "Item|80| Enabled", 1, "Camera Type", 1).Run(ShopTests.Ready + "show\ninspect Platform\ntap MoveItem\nwait 0.5\norient landscape\nwait 2\nshow\ninspect Platform\n"
			+ "drag 326 78 390 78 1\nsend Wrak(Clone) Save\norient portrait\nwait 0.5\nshow Wrak(Clone)\ninspect Platform\norient landscape\nwait 0.5\nshow Wrak(Clone)");
		string[] screens = g.Lines("screen can darken");
		Assert.StartsWith("screen 320 x 480 Portrait, phone Portrait, screen can darken False, keyboard turns False", screens[0]);
		Assert.StartsWith("screen 480 x 320 LandscapeLeft, phone LandscapeLeft", screens[1]);
		// One device line comes from each of the three inspect Platform commands: portrait, then
		// landscape, then portrait again.
		Assert.Equal(new[] { "iPhonePortrait", "iPhoneLandscape", "iPhonePortrait" }, g.Lines("device = ").Select(l => l.Split("= ")[1]));
		// Index 1 is the camera line from the second full show, which comes after the turn to
		// landscape.
		Assert.Equal(0, X(g, "Main Camera", 1));
		Assert.Equal(12, X(g, "Wrak(Clone)", 2));
		Assert.True(X(g, "Wrak(Clone)", 3) > 14);
		var iPad = new Game("FirstTime", 1).Run("wait 3\norient landscape\nwait 0.5\ninspect Platform", iPad: true);
		Assert.Contains("device = iPadLandscape", iPad.Output);
		// Without the first-run arguments, turning the phone changes only the phone orientation,
		// and the screen stays 320 x 480 Portrait.
		Assert.Contains("screen 320 x 480 Portrait, phone LandscapeLeft", new Game().Run("orient landscape\nwait 0.1\nshow").Output);
	}

	[Fact]
	public void ShakingRaisesTheShakeTimerAndTheBubblesWhileTheLightComesAfterThreeSeconds() {
		var g = new Game("FirstTime", 1).Run("wait 4.5\nshow Shaker\nwait 1\nshow Shaker\nshake 1\nshow Shaker\nprefs\nwait 2\nshow Shaker\nprefs");
		// Skip(1) drops the text before the first show, so each entry holds one show's output up
		// to the next show. The times are 4.5 s, 5.5 s, just after the shake, and 2 s later.
		string[] shaker = g.Output.Split("> show Shaker").Skip(1).ToArray();
		Assert.DoesNotContain("emitting", shaker[0]);
		Assert.Contains("Light (0.0, 40.0, 40.0) emitting", shaker[1]);
		Assert.Contains("ShakeBubbles (0.0, 10.0, 40.0) emitting", shaker[2]);
		Assert.DoesNotContain("ShakeBubbles (0.0, 10.0, 40.0) emitting", shaker[3]);
		// prefs[1] is printed just after the shake, and prefs[2] is printed two seconds later.
		string[] prefs = g.Output.Split("> prefs");
		Assert.Contains("shake_timer = 30\n", prefs[1]);
		Assert.Contains("shake_timer = 0\n", prefs[2]);
	}

	[Fact]
	public void FogLightsAndBubblesOfTheTankMoveOnEachFrame() {
		var g = new Game("FirstTime", 1).Run("wait 3\nshow\nshow Swiatlo\nshow WaterSurface\nshow BubbleStream\ninspect Main Camera\nwait 10\nshow Swiatlo\nshow WaterSurface\nshow BubbleStream");
		Assert.Contains("FogColor RGBA(0.100, 0.300, 0.500, 1.000), FogRangeA 60, FogRangeB 220", g.Output);
		Assert.Contains("backgroundColor = RGBA(0.100, 0.300, 0.500, 1.000)", g.After("inspect Main Camera"));
		// TakeLast(2) picks the last two lines for the name, one from before the ten-second wait
		// and one from after it. It parses the x of the texture offset from each.
		float[] Offsets(string name) { return g.Lines(name + " (").TakeLast(2).Select(l => float.Parse(Regex.Match(l, @"offset \(([\d.]+),").Groups[1].Value)).ToArray(); }
		// Both offsets must stay within 0..1 even after ten seconds of scrolling.
		Assert.All(Offsets("Swiatlo").Concat(Offsets("WaterSurface")), o => Assert.InRange(o, 0, 1));
		Assert.NotEqual(Offsets("Swiatlo")[0], Offsets("Swiatlo")[1]);
		var stream = g.Lines("BubbleStream (");
		// The last stream line must sit at one of three fixed positions, and more than 300 bubbles
		// must have been emitted by then.
		Assert.Matches(@"BubbleStream \((-25.0, 5.0, 53.0|5.0, 5.0, 58.0|25.0, 5.0, 48.0)\) emitted (\d+)", stream.Last());
		Assert.True(int.Parse(stream.Last().Split("emitted ")[1]) > 300);
	}

	[Fact]
	public void ItemsPopInPlayTheirClipsAndAnswerTouchesAndTheirMenus() {
		var g = new Game("FirstTime", 1, "Points", 300, "Item|3| Enabled", 1, "Item|51| Enabled", 1, "Item|73| Enabled", 1, "Camera Type", 1).Run(ShopTests.Ready
			+ "drag 160 100 160 120 0.3\nshow p1\ndrag 160 100 160 250 0.3\nshow p1\ninspect p1\n"
			+ "send StoneOfLove(Clone) Aktywuj\nshow StoneOfLove(Clone)\nsend StoneOfLove(Clone) Deaktywuj\nshow StoneOfLove(Clone)\n"
			+ "tap Bonus(Clone)\nshow BombelkiBonus\nsend Bonus(Clone) ActivateBonus\ntap Bonus(Clone)\nshow BombelkiBonus\nwait 8.5\nshow Bonus(Clone)\ntap MainPanel\nwait 1\n"
			+ "tap Inventory\nwait 1\ntap KategoriaRybie\nwait 1\ntap 160 288\nwait 0.1\nshow Ryba(Clone)\nwait 1.5\ntap MainPanel\nwait 1\n"
			+ "tap Inventory\nwait 1\ntap KategoriaKamienie\nwait 1\ntap 160 336\nwait 0.5\ntap 160 336\nwait 0.1\nshow Piasek(Clone)\nwait 1.5\ntap MainPanel\nwait 1\ntap Inventory\nwait 1\ntap KategoriaWraki\nwait 1\ntap 160 336\nwait 0.1\ninspect Wrak(Clone)\nwait 8\ninspect Wrak(Clone)");
		// The first drag moves 20 pixels and the second moves 150. Only the second one makes p1
		// emit a bubble.
		Assert.Equal(new[] { "emitted 0", "emitted 1" }, g.Lines("p1 (").Take(2).Select(l => l.Split(") ").Last()));
		Assert.Contains("worldVelocity = (0, 16, 0)", g.After("inspect p1"));
		Assert.Equal(new[] { "texture TextureOn", "texture TextureOff" }, g.Lines("StoneOfLove(Clone) (").Select(l => l.Split(") ").Last()));
		// The second show comes after ActivateBonus, which turns the bubbles on.
		Assert.Equal(new[] { "emitted 0", "emitting emitted 0" }, g.Lines("BombelkiBonus (").Select(l => l.Split(") ").Last()));
		// Of the two taps on the bonus, exactly one yields a giveBonus message.
		Assert.Single(g.Lines("SendMessage giveBonus"));
		Assert.DoesNotContain("Bonus(Clone) (", g.After("wait 8.5"));
		Assert.Contains("playing Wjazd", g.After("show Piasek(Clone)"));
		Assert.Contains("playing wpadanie", g.After("show Ryba(Clone)"));
		// wreck[1] is printed just after placing and wreck[2] eight seconds later. By then the
		// popup is gone and the scale has settled at 1.
		string[] wreck = g.Output.Split("> inspect Wrak(Clone)");
		Assert.Contains("ArcadePopup", wreck[1]);
		Assert.DoesNotContain("localScale = (1, 1, 1)", wreck[1]);
		Assert.DoesNotContain("ArcadePopup", wreck[2]);
		Assert.Contains("localScale = (1, 1, 1)", wreck[2]);
	}

	[Fact]
	public void EditorHelpersCopyTheMeshAndTheTransform() {
		var g = new Game("FirstTime", 1).Run("wait 3\nsend Frame Set\nsend TransfromInfo Set\ninspect Frame\ninspect TransfromInfo\nsend Path GetPosition 0.0\nsend Path GetPosition 1.0");
		Assert.Contains("Vertices = [(0, 0, 0), (10, 0, 0), (90, 0, 0), (100, 0, 0), (0, 5, 0)", g.Output);
		Assert.Contains("UV1 = [(0.2, 0.9), (0.25, 0.9), (0.65, 0.9), (0.7, 0.9), (0.2, 0.85)", g.Output);
		Assert.Contains("globalPos = (0, 18.5, -145)", g.Output);
		Assert.Contains("(-30.0, 20.0, 30.0)", g.After("send Path GetPosition 0.0"));
		Assert.Contains("(30.0, 30.0, 45.0)", g.After("send Path GetPosition 1.0"));
	}

	[Fact]
	public void BorderedPanelPutsItsGridAndUVsWhereItsCommentsSay() {
		// The panel is 40 x 20 with 10 x 5 borders, centred on 100,50. This gives x values 80, 90,
		// 110 and 120, and y values 40, 45, 55 and 60.
		new Game().Run("wait 0.1");
		BorderedGUI panel = new GameObject("Panel").AddComponent<BorderedGUI>();
		panel.Wymiary = new Vector2(40, 20);
		panel.BorderWidth = new Vector2(10, 5);
		panel.Pozycja = new Vector2(100, 50);
		panel.Zaczepienie = BorderedGUI.eZaczepienie.Center;
		panel.UvStart = new Vector2(0.2f, 0.1f);
		panel.UvWidth = new Vector2(0.5f, 0.3f);
		panel.BorderWidthUV = new Vector2(0.05f, 0.05f);
		panel.Build();
		Mesh mesh = panel.GetComponent<MeshFilter>().mesh;
		// The vertices form a 4 x 4 grid stored row by row. Take(4) reads one row, and i % 4 == 0
		// reads the first column.
		Assert.Equal(new[] { 80f, 90, 110, 120 }, mesh.vertices.Take(4).Select(v => v.x));
		Assert.Equal(new[] { 40f, 45, 55, 60 }, mesh.vertices.Where((v, i) => i % 4 == 0).Select(v => v.y));
		// The u values are 0.2, 0.2 + 0.05, 0.2 + 0.5 - 0.05 and 0.2 + 0.5. The v values count
		// down from 1 - 0.1 = 0.9 to 0.6.
		Assert.Equal(new[] { 0.2f, 0.25f, 0.65f, 0.7f }, mesh.uv.Take(4).Select(v => (float)Math.Round(v.x, 3)));
		Assert.Equal(new[] { 0.9f, 0.85f, 0.65f, 0.6f }, mesh.uv.Where((v, i) => i % 4 == 0).Select(v => (float)Math.Round(v.y, 3)));
		// The grid has nine quads of six indices each, which makes 54.
		Assert.Equal(54, mesh.triangles.Length);
		// Quad 4 is the middle one, built from vertices 5, 6, 9 and 10.
		Assert.Equal(new[] { 5, 10, 6, 5, 9, 10 }, mesh.triangles.Skip(24).Take(6));
		panel.Zaczepienie = BorderedGUI.eZaczepienie.PrawyDolny;
		panel.UpdateSize();
		// With this anchor, the last grid vertex, index 15, lands on Pozycja.
		Assert.Equal(new Vector3(100, 50, 0), mesh.vertices[15]);
	}

	[Fact]
	public void GuiQuadGrowsDownFromItsCentreWithUVsFromTheTopLeft() {
		new Game().Run("wait 0.1");
		FastGUITextureC quad = new GameObject("Quad").AddComponent<FastGUITextureC>();
		quad.Wymiary = new Vector2(10, 4);
		quad.Zaczepienie = FastGUITextureC.eZaczepienie.Center;
		quad.UvStart = new Vector2(0.25f, 0.5f);
		quad.UvWidth = new Vector2(0.25f, 0.25f);
		quad.Build();
		quad.UpdateColors(0.3f);
		Mesh mesh = quad.GetComponent<MeshFilter>().mesh;
		// The vertices run clockwise from the top left, ±5 by ±2 around the centre.
		Assert.Equal(new[] { new Vector3(-5, 2, 0), new Vector3(5, 2, 0), new Vector3(5, -2, 0), new Vector3(-5, -2, 0) }, mesh.vertices);
		// Unlike the bordered panel, v starts at UvStart.y (0.5) and decreases by UvWidth.y to
		// 0.25.
		Assert.Equal(new[] { new Vector2(0.25f, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(0.5f, 0.25f), new Vector2(0.25f, 0.25f) }, mesh.uv);
		Assert.Equal(new[] { 0, 1, 3, 1, 2, 3 }, mesh.triangles);
		// UpdateColors sets the alpha of every vertex colour.
		Assert.All(mesh.colors, c => Assert.Equal(0.3f, c.a));
	}

	[Fact]
	public void PathCurvePassesThroughItsNodes() {
		new Game().Run("wait 0.1");
		GameObject path = new GameObject("Path");
		Vector3[] nodes = { new Vector3(0, 0, 0), new Vector3(10, 5, 0), new Vector3(20, 0, 10), new Vector3(30, 5, 10) };
		// The four children become the nodes in their order, and their positions are set after
		// parenting.
		foreach (Vector3 n in nodes) new GameObject("Node").transform.parent = path.transform;
		for (int i = 0; i != 4; i++) path.transform.GetChild(i).position = nodes[i];
		RNS rns = path.AddComponent<RNS>();
		float[] at = new float[4];
		// Each at[i] is the distance along the polyline up to node i divided by MaxDistance. For
		// example, the first leg is √125 ≈ 11.18 long.
		for (int i = 1; i != 4; i++) at[i] = at[i - 1] + Vector3.Distance(nodes[i - 1], nodes[i]) / rns.MaxDistance;
		// The tiny 1e-4 offset keeps each parameter just past the node, and the curve must pass
		// within 0.01 of nodes 1 and 2.
		for (int i = 1; i != 3; i++) Assert.True(Vector3.Distance(nodes[i], rns.GetPosition(at[i] + 1e-4f)) < 0.01f);
		Vector3 middle = rns.GetPosition((at[1] + at[2]) / 2);
		Assert.True(Vector3.Distance(middle, (nodes[1] + nodes[2]) / 2) < 5);
		Mesh strip = rns.Generate(2, 5, 0);
		// Generate(2, 5, 0) must give four vertices for each whole 5-unit step of MaxDistance, and
		// its first pair must be centred on node 0.
		Assert.Equal((int)(rns.MaxDistance / 5) * 4, strip.vertices.Length);
		Assert.Equal(nodes[0], (strip.vertices[0] + strip.vertices[1]) / 2);
	}
}
