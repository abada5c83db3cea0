/*
 * Drives the game with Game.Run command scripts and checks the printed dumps and saved prefs for
 * feeding, hunger mood, camera, the Palec finger, item moving and fish spacing. Most tests start
 * from Tank, which seeds prefs, and scripts that use the interface begin with ShopTests.Ready.
 * Position reads coordinates out of dump lines, so every coordinate assertion relies on the "(x,
 * y, z)" format. Tests with random movement set UnityEngine.Random.seed first so the run repeats.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TankTests {
	/// <summary>
	/// The aquarium, a fish and the finger (item 80) owned, and the given keys.
	/// </summary>
	static Game Tank(params object[] more) {
		// The extra pairs in more keep the same key, value order as the base array and are placed
		// after it.
		return new Game(new object[] { "FirstTime", 1, "Points", 100, "Item|1| Enabled", 1, "Item|2| Enabled", 1, "Item|80| Enabled", 1 }.Concat(more).ToArray());
	}
	static float[] Position(string line) {
		// Takes the first parenthesised triple, which may have minus signs, splits it on ", " and
		// parses the parts, so "Ryba(Clone) (1.5, -2.0, 30.0)" gives {1.5, -2, 30}; a line with no
		// triple leaves an empty group, and float.Parse throws on it.
		return Regex.Match(line, @"\((-?[\d.]+, -?[\d.]+, -?[\d.]+)\)").Groups[1].Value.Split(", ").Select(float.Parse).ToArray();
	}
	/// <summary>
	/// Food is present when a dump line starts with Jedzenie, then digits, then a space.
	/// </summary>
	static bool Food(string show) { return Regex.IsMatch(show, @"\nJedzenie\d+ "); }

	[Fact]
	public void FoodDroppedInTheTankIsEatenAndColoursTheFish() {
		UnityEngine.Random.seed = 1;
		var g = Tank("Item|5| Enabled", 1, "Status glod", 100).Run(ShopTests.Ready + "inspect Food\ntap Food\nwait 0.2\ntap Food\nshow\ntap 160 300\nwait 0.1\nshow\ninspect GameMenu\nwait 40\nshow\nprefs");
		Assert.Contains("IconID = 1", g.After("inspect Food"));
		// Splitting on the echoed "> show" leaves index 0 as the text before the first dump, so
		// shows[1] to shows[3] are the three dumps in order.
		string[] shows = g.Output.Split("> show\n");
		// The two taps on Food only arm feeding; nothing is dropped until the tap at 160 300.
		Assert.False(Food(shows[1]));
		Assert.True(Food(shows[2]));
		// Feeding mode must be off again once the food has been dropped.
		Assert.Contains("KarmienieMode = False", g.After("inspect GameMenu"));
		Assert.False(Food(shows[3]));
		Assert.Contains("texture Blue_1", shows[3]);
		// After the 40 s wait the hunger pref has gone from 100 to 0, and both the colour pref and
		// the feed count are 1.
		Assert.Equal("0", g.Pref("Status glod"));
		Assert.Equal("1", g.Pref("FishColour"));
		Assert.Equal("1", g.Pref("Statistics_Feed"));
	}

	[Theory]
	[InlineData(100, 0, "1", "Orange_1")]
	[InlineData(3000, 0, "2", "Orange_2")]
	[InlineData(7300, 0, "0.49", "Orange_3")]
	[InlineData(7300, 1, "1", "Orange_1")]
	public void HungerSetsTheMoodUnlessAThemeIsOn(int glod, int theme, string speed, string texture) {
		// The rows map hunger to mood: 100 gives speed 1 and Orange_1, 3000 gives 2 and Orange_2,
		// and 7300 gives 0.49 and Orange_3, but with theme 1 on, 7300 stays at 1 and Orange_1.
		var g = Tank("Status glod", glod, "Selected Theme", theme).Run("wait 2.5\ninspect SaveGame\nshow Body");
		// The trailing newline keeps "1" from also matching a longer value such as "1.5".
		Assert.Contains("mood_speed_modifier = " + speed + "\n", g.After("inspect SaveGame"));
		Assert.Contains("texture " + texture, g.After("show Body"));
	}

	[Fact]
	public void OfflineMinutesMakeTheFishHungryAndADepressedOneStaysNearTheFloor() {
		// Saving a date 7300 minutes in the past must give the same 0.49 modifier as a hunger
		// value of 7300.
		DateTime then = DateTime.Now.AddMinutes(-7300);
		var g = Tank("Data Year", then.Year, "Data Month", then.Month, "Data Day", then.Day, "Data Hour", then.Hour, "Data Minute", then.Minute)
			.Run("wait 2.5\ninspect SaveGame\nwait 30\nshow Ryba(Clone)");
		Assert.Contains("mood_speed_modifier = 0.49", g.After("inspect SaveGame"));
		// Index 1 is y, so after 30 s the depressed fish must be below 15.
		Assert.True(Position(g.Lines("Ryba(Clone) (")[0])[1] < 15);
	}

	[Fact]
	public void TheFishKeepsItsEyeOnTheCamera() {
		var g = Tank().Run("wait 4\ninspect Eye\ninspect Ryba(Clone)\ninspect Main Camera");
		float[] eye = Position(g.After("inspect Eye").Split("localPosition = ")[1]);
		// Splitting on "\n  position = " picks the world position, while the eye is read from its
		// localPosition.
		float[] fish = Position(g.After("inspect Ryba(Clone)").Split("\n  position = ")[1]), cam = Position(g.After("inspect Main Camera").Split("\n  position = ")[1]);
		// The eye offset is the camera-to-fish offset divided by 160, to within 0.01; a camera 16
		// to the right of the fish gives an eye x of 0.1.
		Assert.InRange(eye[0] - (cam[0] - fish[0]) / 160, -0.01f, 0.01f);
		Assert.InRange(eye[1] - (cam[1] - fish[1]) / 160, -0.01f, 0.01f);
	}

	[Fact]
	public void TapsMakeTheFishNervousThenHideAndTheFingerDrawsIt() {
		UnityEngine.Random.seed = 3;
		// Each burst is 20 taps at one spot, then a 3 s wait and an inspect, so each burst adds
		// one AkutalneAI line.
		string burst = string.Concat(Enumerable.Repeat("tap 160 300\n", 20)) + "wait 3\ninspect Ryba(Clone)\n";
		var g = Tank("Item|10| Enabled", 1).Run(ShopTests.Ready + "tap 160 300\ninspect Ryba(Clone)\nshow Main Camera\nwait 3\n" + burst + burst + burst
			+ "wait 10\nhold 160 300 14\nshow Palec(Clone)\nshow Ryba(Clone)\nwait 0.3\ninspect Ryba(Clone)\nprefs");
		Assert.Contains("audio playing", g.After("show Main Camera"));
		// states[0] comes after the single tap, states[1] to states[3] after the three bursts, and
		// states[4] after the hold.
		var states = g.Lines("AkutalneAI = ").Select(l => l.Split('"')[1]).ToArray();
		Assert.Equal("Zdenerwowana", states[0]);
		Assert.Contains("Ukryta", states.Skip(1).Take(3));
		Assert.Equal("Rozgladanie", states[4]);
		float[] finger = Position(g.Lines("Palec(Clone) (")[0]), fish = Position(g.Lines("Ryba(Clone) (").Last());
		// The finger shown during the hold must be within 9 units of the fish's last shown
		// position on both x and y.
		Assert.True(Math.Abs(finger[0] - fish[0]) < 9 && Math.Abs(finger[1] - fish[1]) < 9);
		Assert.Contains("emitted", g.Lines("Palec(Clone) (")[0]);
		Assert.Equal("1", g.Pref("Statistics_PlayWith"));
	}

	[Fact]
	public void BuyingSendsTheFishToTheSafePlaceAndTwoFishKeepApart() {
		UnityEngine.Random.seed = 5;
		// Forty samples 0.5 s apart, each showing both fish.
		string samples = string.Concat(Enumerable.Repeat("wait 0.5\nshow Ryba(Clone)\nshow Ryba2(Clone)\n", 40));
		var g = Tank("Item|8| Enabled", 1).Run(ShopTests.Ready + "tap Inventory\nwait 1\ntap KategoriaKamienie\nwait 1\ntap 160 288\nwait 0.5\ninspect Ryba(Clone)\n" + samples);
		Assert.Contains("AkutalneAI = \"Bezpieczne miejsce\"", g.After("inspect Ryba(Clone)"));
		var one = g.Lines("Ryba(Clone) (").Select(Position).ToArray();
		var two = g.Lines("Ryba2(Clone) (").Select(Position).ToArray();
		// Zip pairs the samples in order, so the two fish must stay more than 3 apart at every
		// sample.
		Assert.All(one.Zip(two, (a, b) => new Vector3(a[0] - b[0], a[1] - b[1], a[2] - b[2]).magnitude), d => Assert.True(d > 3));
	}

	[Fact]
	public void MoveModeLetsADragMoveAnItemAlongXAndTheNextStartKeepsIt() {
		object[] prefs = { "Item|60| Enabled", 1, "Camera Type", 1 };
		var g = Tank(prefs).Run(ShopTests.Ready + "show PanelPage\ntap MoveItem\nwait 0.5\nshow PanelPage\ndrag 277 128 317 128 1\nshow Wrak(Clone)\ntap MoveItem\nwait 0.5\nshow PanelPage\nprefs");
		// panel[1] is before move mode, panel[2] is during it and panel[3] is after the second
		// MoveItem tap.
		string[] panel = g.Output.Split("> show PanelPage");
		Assert.Contains("button MoveItem", panel[1]);
		Assert.Contains("MoveSelected", panel[2]);
		Assert.DoesNotContain("button Inventory", panel[2]);
		Assert.DoesNotContain("button Credits", panel[2]);
		Assert.DoesNotContain("button ThemesSelector", panel[2]);
		Assert.DoesNotContain("MoveSelected", panel[3]);
		Assert.Contains("button Credits", panel[3]);
		float x = Position(g.Lines("Wrak(Clone) (")[0])[0];
		// A 40 px drag from 277 to the right must move Wrak to an x between 14 and 31, and that x
		// is saved as OverridePos_60 to one decimal place.
		Assert.InRange(x, 14, 31);
		Assert.Equal(x, float.Parse(g.Pref("OverridePos_60")), 1);
		// A fresh game given only that saved pref must place Wrak at the same x.
		var again = Tank(prefs.Concat(new object[] { "OverridePos_60", x }).ToArray()).Run("wait 2.5\nshow Wrak(Clone)");
		Assert.Equal(x, Position(again.Lines("Wrak(Clone) (")[0])[0], 1);
	}

	[Fact]
	public void CameraFollowsTheFishOrHoldsItsTargetAndThePinchZooms() {
		UnityEngine.Random.seed = 2;
		var follow = Tank().Run("wait 2.5\nshow Ryba(Clone)\nwait 10\nshow Ryba(Clone)\nshow Main Camera");
		float fish = Position(follow.Lines("Ryba(Clone) (")[1])[0], camera = Position(follow.Lines("Main Camera (")[0])[0];
		// In follow mode, after 10 s the camera x must be within 19 of the middle, more than 0.5
		// away from it, and on the same side as the fish.
		Assert.True(Math.Abs(camera) <= 19 && Math.Abs(camera) > 0.5f && Math.Sign(camera) == Math.Sign(fish));
		var still = Tank("Camera Type", 1).Run(ShopTests.Ready + "show Main Camera\nhold 300 240 5\nshow Main Camera\npinch 200\ninspect Main Camera");
		var cameras = still.Lines("Main Camera (").Select(Position).ToArray();
		// With Camera Type 1 the camera starts at x 0, and a hold at 300 240 pushes it past 5.
		Assert.Equal(0, cameras[0][0], 1);
		Assert.True(cameras[1][0] > 5);
		float fov = float.Parse(Regex.Match(still.After("pinch 200"), @"fieldOfView = ([\d.]+)").Groups[1].Value);
		// Pinching by 200 must leave fieldOfView between 14 and 15.5.
		Assert.InRange(fov, 14, 15.5f);
	}

	[Fact]
	public void FoodIsNoticedOnlyWithinItsDistance() {
		// This run only builds the scene singletons; the food object is then added by hand.
		new Game().Run("wait 2.5");
		GameObject food = new GameObject("Jedzenie1");
		food.transform.position = new Vector3(0, 20, 30);
		food.AddComponent<Jedzenie>().distance = 10;
		AkcjeUzytkownika.instance.AddJedzenie(food);
		// Food at z 30 with distance 10 is found from z 39 (9 away) but not from z 41 (11 away).
		Assert.Same(food, AkcjeUzytkownika.instance.getNearestJedzenie(new Vector3(0, 20, 39)));
		Assert.Null(AkcjeUzytkownika.instance.getNearestJedzenie(new Vector3(0, 20, 41)));
	}

	[Fact]
	public void NearestOtherFishSkipsItself() {
		new Game().Run("wait 2.5");
		FishAI[] fish = new[] { new Vector3(0, 0, 0), new Vector3(5, 0, 0), new Vector3(0, 3, 0) }.Select(p => {
			GameObject g = new GameObject("Ryba");
			g.transform.position = p;
			return g.AddComponent<FishAI>();
		}).ToArray();
		FishRegister.instance.RegisterFish(fish[0]);
		// With one fish registered at the query point, the result is Vector3.zero.
		Assert.Equal(Vector3.zero, FishRegister.instance.GetNearestFishPosition(Vector3.zero));
		FishRegister.instance.RegisterFish(fish[1]);
		FishRegister.instance.RegisterFish(fish[2]);
		// From the origin, (0, 3, 0) at 3 beats (5, 0, 0) at 5, and the fish at the origin is not
		// returned.
		Assert.Equal(new Vector3(0, 3, 0), FishRegister.instance.GetNearestFishPosition(Vector3.zero));
		Assert.Equal(new Vector3(5, 0, 0), FishRegister.instance.GetNearestFishPosition(new Vector3(4, 0, 0)));
	}

	[Fact]
	public void FingerHoversAndGlowsAfterTwentyFiveHeldFramesUntilLetGo() {
		Tank().Run(ShopTests.Ready);
		// The first 25 held frames leave the finger in state 0; the 26th switches it to 1 and
		// starts the emitter.
		for (int i = 0; i != 25; i++) {
			Player.Touch(new Vector2(160, 300));
			Player.Frame();
		}
		Assert.Equal(0, Palec.instance.state);
		Player.Touch(new Vector2(160, 300));
		Player.Frame();
		Assert.Equal(1, Palec.instance.state);
		Assert.True(Palec.instance.GetComponent<ParticleEmitter>().emit);
		// Touch with no position ends the touch, so the next frame returns state to 0 and stops
		// the emitter.
		Player.Touch();
		Player.Frame();
		Assert.Equal(0, Palec.instance.state);
		Assert.False(Palec.instance.GetComponent<ParticleEmitter>().emit);
	}

	[Fact]
	public void MovedItemStaysWithinThirtyOneOfTheMiddle() {
		var g = Tank("Item|60| Enabled", 1, "Camera Type", 1).Run(ShopTests.Ready + "tap MoveItem\nwait 0.5\ndrag 277 128 2000 128 1\nshow Wrak(Clone)\ndrag 300 128 -2000 128 1\nshow Wrak(Clone)");
		var x = g.Lines("Wrak(Clone) (").Select(l => Position(l)[0]).ToArray();
		// Drags far past either edge must clamp Wrak to exactly 31 and -31.
		Assert.Equal(new[] { 31f, -31f }, x);
	}
}
