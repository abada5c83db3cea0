/*
 * Level 1's effects and sensors, and the helpers a designer calls from the editor's context menus.
 */
using UnityEngine;

public static partial class Levels {
	/// <summary>
	/// Called last by Aquarium, with the camera Tank returned and the inventory page that Menu
	/// built; only the frame and the TransfromInfo are tied to those two arguments.
	/// </summary>
	static void Effects(Camera main, MenuPage inventory) {
		FogControl fog = Go("FogControl").AddComponent<FogControl>();
		fog.AirFogColor = new Color(0.1f, 0.3f, 0.5f);
		fog.AirFogA = 60;
		fog.AirFogB = 220;
		Go("FrameRateManager").AddComponent<FrameRateManager>();

		// Light and Bubbles are children of the shaker at (0,10,40), so Go gives them its layer
		// and positions local to it; Light sits 30 above it.
		Shaker shaker = Go("Shaker", null, 0, 10, 40).AddComponent<Shaker>();
		shaker.Light = Go("Light", shaker.gameObject, 0, 30, 0).AddComponent<ParticleEmitter>();
		shaker.Bubbles = Go("ShakeBubbles", shaker.gameObject).AddComponent<ParticleEmitter>();

		Quad(null, "Swiatlo", 0, 30).AddComponent<ShiftSwiatla>().transform.position = new Vector3(0, 30, 50);
		TextureScroller surface = Quad(null, "WaterSurface", 0, 41).AddComponent<TextureScroller>();
		surface.speed = new Vector2(0.01f, 0.004f);
		surface.scales = new Vector2(1, 1);

		GameObject bubbles = Go("BubbleStream", null, 0, 5, 50);
		bubbles.AddComponent<ParticleEmitter>();
		EmittterControl stream = bubbles.AddComponent<EmittterControl>();
		stream.Zrodla = new[] { Go("Zrodlo1", null, -25, 5, 50), Go("Zrodlo2", null, 5, 5, 55), Go("Zrodlo3", null, 25, 5, 45) };

		// a path along the tank: its nodes are its children
		GameObject path = Go("Path", null, 0, 20, 30);
		path.AddComponent<RNS>();
		// Node i lies at local (-30+20i, (i%2)*10, 5i): i=0 gives (-30,0,0), i=1 (-10,10,5), i=2
		// (10,0,10), i=3 (30,10,15), so the path zigzags in y.
		for (int i = 0; i != 4; i++) Go("Node" + i, path, -30 + 20 * i, i % 2 * 10, i * 5);

		GameObject frame = Go("Frame", null, 0, 0, 0);
		// Go copies a layer only from a parent and the frame has none yet, so it is set here; the
		// local position and scale below come after parenting and so are relative to the inventory
		// page.
		frame.layer = GUI;
		BorderedGUI border = frame.AddComponent<BorderedGUI>();
		border.Wymiary = new Vector2(100, 20);
		border.BorderWidth = new Vector2(10, 5);
		border.UvStart = new Vector2(0.2f, 0.1f);
		border.UvWidth = new Vector2(0.5f, 0.3f);
		border.BorderWidthUV = new Vector2(0.05f, 0.05f);
		border.renderer.sharedMaterial = Mat("Frame");
		frame.AddComponent<MeshInfo>().filter = frame.GetComponent<MeshFilter>();
		frame.transform.parent = inventory.transform;
		frame.transform.localPosition = new Vector3(-5, 9.8f, 1);
		frame.transform.localScale = new Vector3(0.1f, 0.1f, 1);

		Go("TransfromInfo").AddComponent<TransfromInfo>().t = main.transform;
	}
}
