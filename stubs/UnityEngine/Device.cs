/*
 * Stand-in for the phone's touch screen, sensors and keyboard, and for the editor's views: the
 * player's typed commands (wait, tap, hold, drag, pinch, shake, orient, type, pause, resume,
 * focus, send, show, inspect, prefs, quit, kill), one a line, each echoed with "> " before what it
 * brings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine {

public static partial class Player {
	/// <summary>
	/// Runs the commands until the input ends (a clean quit), `quit` or `kill`.
	/// </summary>
	public static void Run(TextReader input) {
		string line;
		while ((line = input.ReadLine()) != null) {
			line = line.Trim();
			if (line == "") continue;
			Console.WriteLine("> " + line);
			string[] w = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Cast<Match>().Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
			string rest = w.Length > 1 ? line.Substring(w[0].Length).Trim().Trim('"') : null;
			try {
				if (w[0] == "kill") return;
				if (w[0] == "quit") break;
				Command(w, rest);
				PlayerPrefs.Flush();
			} catch (Exception e) {
				Console.WriteLine("cannot do that: " + e.Message);
			}
		}
		Tell("OnApplicationQuit", null);
		PlayerPrefs.Flush();
	}

	static float N(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Command(string[] w, string rest) {
		switch (w[0]) {
		case "wait": Frames(N(w[1]), new Vector2[0]); break;
		case "tap":
			Vector2? p = w.Length == 3 && Regex.IsMatch(w[1], "^-?[0-9.]+$") ? new Vector2(N(w[1]), N(w[2])) : OnScreen(rest);
			if (p == null) Console.WriteLine("no " + rest + " on screen");
			else Touches(new[] { p.Value });
			break;
		case "hold": Touches(Enumerable.Repeat(new Vector2(N(w[1]), N(w[2])), Count(N(w[3]))).ToArray()); break;
		case "drag":
			int n = Count(N(w[5]));
			Touches(Enumerable.Range(0, n + 1).Select(i => new Vector2(Mathf.Lerp(N(w[1]), N(w[3]), (float)i / n), Mathf.Lerp(N(w[2]), N(w[4]), (float)i / n))).ToArray());
			break;
		case "pinch":
			Vector2 c = new Vector2(Screen.width / 2, Screen.height / 2);
			for (int i = 0; i <= 30; i++) {
				float s = (100 + N(w[1]) * i / 30) / 2;
				// Both fingers sit on a horizontal line through the screen centre, starting 100
				// pixels apart and ending 100 plus the given amount apart (pinch 60 spreads them
				// from 100 to 160 over 31 frames). Unlike Unity's Touch, each touch here carries
				// only a position, with no phase or finger id.
				Input.Set(new[] { c - new Vector2(s, 0), c + new Vector2(s, 0) });
				Frame();
			}
			Input.Set(new Vector2[0]);
			Frame();
			break;
		case "shake":
			Input.accel = new Vector3(0, -2, 0);
			Frames(N(w[1]), new Vector2[0]);
			Input.accel = new Vector3(0, -1, 0);
			break;
		case "orient":
			iPhoneInput.m_Orientation = w[1] == "landscape" ? iPhoneOrientation.LandscapeLeft : iPhoneOrientation.Portrait;
			break;
		case "type":
			if (iPhoneKeyboard.current == null) Console.WriteLine("no keyboard is open");
			else {
				iPhoneKeyboard.current.text = rest ?? "";
				iPhoneKeyboard.current.done = true;
				iPhoneKeyboard.current = null;
			}
			break;
		case "pause": Tell("OnApplicationPause", true); break;
		case "resume": Tell("OnApplicationPause", false); break;
		case "focus": Tell("OnApplicationFocus", true); break;
		case "send": Send(w); break;
		case "show": Show(rest); break;
		case "inspect": Inspect(rest); break;
		case "prefs":
			foreach (var kv in PlayerPrefs.All) Console.WriteLine(kv.Key + " = " + PlayerPrefs.Text(kv.Value, true));
			break;
		default: Console.WriteLine("unknown command " + w[0]); break;
		}
	}

	/// <summary>
	/// The touches of the next frame, as the screen would give them; the first is the mouse.
	/// </summary>
	public static void Touch(params Vector2[] points) { Input.Set(points); }

	/// <summary>
	/// Unlike Unity, where frame time varies, every frame here lasts Time.step (1/30 s), so a
	/// duration becomes a whole number of frames: 0.5 s gives 15 frames, and anything under half a
	/// frame still gives one.
	/// </summary>
	static int Count(float seconds) { return Math.Max(1, (int)Math.Round(seconds / Time.step)); }
	static void Frames(float seconds, Vector2[] touches) {
		for (int i = Count(seconds); i > 0; i--) {
			Input.Set(touches);
			Frame();
		}
	}
	/// <summary>
	/// One frame for each touch point, then one frame with the finger lifted.
	/// </summary>
	static void Touches(Vector2[] points) {
		foreach (Vector2 p in points) {
			Input.Set(new[] { p });
			Frame();
		}
		Input.Set(new Vector2[0]);
		Frame();
	}

	static void Tell(string message, object value) {
		foreach (MonoBehaviour b in objects.ToList().Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
			Call(b, message, value);
	}

	/// <summary>
	/// SendMessage, or, where no component has a method of that name, the method of that context
	/// menu item.
	/// </summary>
	static void Send(string[] w) {
		GameObject g = objects.FirstOrDefault(o => o.activeSelf && o.m_Name == w[1]);
		if (g == null) {
			Console.WriteLine("no " + w[1]);
			return;
		}
		string method = w[2];
		MethodInfo menu = g.components.SelectMany(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			.FirstOrDefault(m => m.GetCustomAttributes(typeof(ContextMenu), true).Any(a => ((ContextMenu)a).menuItem == method));
		if (menu != null && !g.components.Any(c => Methods(c.GetType(), method).Length > 0)) method = menu.Name;
		object arg = null;
		if (w.Length > 3) {
			// typed as the method's parameter, as the editor would pass it
			MethodInfo target = g.components.SelectMany(c => Methods(c.GetType(), method)).FirstOrDefault(m => m.GetParameters().Length == 1);
			Type type = target != null ? target.GetParameters()[0].ParameterType : typeof(string);
			arg = type.IsEnum ? Enum.Parse(type, w[3]) : Convert.ChangeType(w[3], type, CultureInfo.InvariantCulture);
		}
		g.SendMessage(method, arg);
	}

	#region what the screen and the editor show
	/// <summary>
	/// Where an enabled camera that renders the object's layer shows the first of those points
	/// that it shows on screen.
	/// </summary>
	internal static Vector3? ScreenPoint(GameObject g, params Vector3[] world) {
		foreach (Camera cam in objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Camera>()).ToList()) {
			if (!cam.enabled || (cam.cullingMask & 1 << g.layer) == 0) continue;
			foreach (Vector3 w in world) {
				Vector3 p = cam.WorldToScreenPoint(w);
				if (p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height) return p;
			}
		}
		return null;
	}
	static Vector3 Centre(GameObject g) {
		BoxCollider box = g.GetComponent<BoxCollider>();
		SphereCollider sphere = g.GetComponent<SphereCollider>();
		return g.transform.TransformPoint(box ? box.center : sphere ? sphere.center : Vector3.zero);
	}
	static Vector2? OnScreen(string name) {
		return objects.Where(o => o.activeSelf && o.m_Name == name).Select(o => ScreenPoint(o, Centre(o))).FirstOrDefault(p => p != null);
	}

	static void Show(string name) {
		if (name == null)
			Console.WriteLine("screen " + Screen.width + " x " + Screen.height + " " + iPhoneSettings.screenOrientation + ", phone " + iPhoneInput.orientation
				+ ", screen can darken " + iPhoneSettings.screenCanDarken + ", keyboard turns " + (iPhoneKeyboard.autorotateToPortrait || iPhoneKeyboard.autorotateToPortraitUpsideDown || iPhoneKeyboard.autorotateToLandscapeLeft || iPhoneKeyboard.autorotateToLandscapeRight)
				+ string.Concat(Shader.globals.Select(v => ", " + v.Key + " " + v.Value)));
		var roots = objects.Where(o => o.activeSelf && (name == null ? o.transform.m_Parent == null : o.m_Name == name)).ToList();
		foreach (GameObject root in roots) {
			var all = new List<GameObject>();
			Collect(root, all, true);
			foreach (GameObject g in all) {
				string line = g.m_Name + " " + g.transform.position;
				Vector3? p = g.collider ? ScreenPoint(g, Centre(g)) : null;
				if (p != null) line += " screen (" + Math.Round(p.Value.x) + ", " + Math.Round(p.Value.y) + ")";
				foreach (Component c in g.components) {
					FieldInfo id = c.GetType().GetField("ButtonID");
					if (c is TextMesh) line += " text \"" + ((TextMesh)c).text.Replace("\n", "\\n") + "\"";
					if (id != null) line += " button " + id.GetValue(c);
					if (c is Animation && ((Animation)c).isPlaying) line += " playing " + ((Animation)c).playing;
					if (c is ParticleEmitter) line += (((ParticleEmitter)c).emit && ((ParticleEmitter)c).enabled ? " emitting" : "") + " emitted " + ((ParticleEmitter)c).emitted;
					if (c is AudioSource) line += " audio " + (((AudioSource)c).isPlaying ? "playing" : "stopped") + (((AudioSource)c).mute ? " muted" : "");
					if (c is Renderer && ((Renderer)c).sharedMaterial) line += ((Renderer)c).sharedMaterial.Describe();
					if (c is MeshFilter && ((MeshFilter)c).sharedMesh && ((MeshFilter)c).sharedMesh.colors.Length > 0)
						line += " alpha " + Mathf.F(((MeshFilter)c).sharedMesh.colors[0].a, "F2");
				}
				Console.WriteLine(new string(' ', 2 * (Depth(g) - Depth(root))) + line);
			}
		}
	}
	static int Depth(GameObject g) { return g.transform.m_Parent == null ? 0 : 1 + Depth(g.transform.m_Parent.go); }

	/// <summary>
	/// Each object of that name that a camera shows on screen, or else the first one.
	/// </summary>
	static void Inspect(string name) {
		var all = objects.Where(o => o.activeSelf && o.m_Name == name).ToList();
		var shown = all.Where(o => ScreenPoint(o, Centre(o)) != null).ToList();
		if (all.Count == 0) Console.WriteLine("no " + name);
		foreach (GameObject g in shown.Count > 0 ? shown : all.Take(1)) {
			Console.WriteLine(g.m_Name + " " + g.transform.position);
			foreach (Component c in g.components) {
				Console.WriteLine(c.GetType().Name);
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
						Console.WriteLine("  " + f.Name + " = " + Value(f.GetValue(c)));
					foreach (PropertyInfo p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
						if (p.CanRead && p.GetIndexParameters().Length == 0) {
							string v;
							try {
								v = Value(p.GetValue(c));
							} catch (Exception e) {
								v = "(" + (e.InnerException ?? e).GetType().Name + ")";
							}
							Console.WriteLine("  " + p.Name + " = " + v);
						}
				}
			}
		}
	}
	static string Value(object v) {
		if (v is Vector3) return ((Vector3)v).ToString("0.###");
		if (v is Vector2) return ((Vector2)v).ToString("0.###");
		if (v is Object) return (Object)v ? ((Object)v).name : "null";
		if (v is string) return "\"" + ((string)v).Replace("\n", "\\n") + "\"";
		if (v is IEnumerable) return "[" + string.Join(", ", ((IEnumerable)v).Cast<object>().Select(Value)) + "]";
		return v == null ? "null" : Convert.ToString(v, CultureInfo.InvariantCulture);
	}
	#endregion
}
}
