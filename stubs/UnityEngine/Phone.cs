/*
 * Stand-in for the Unity engine's services and the old iPhone API: Time (fixed frames of 1/30 s),
 * Input and iPhoneInput (fed by the player's typed commands), Screen, iPhoneSettings,
 * iPhoneKeyboard, Application, Debug, Gizmos, Resources, PlayerPrefs (a plain text file) and
 * WWW/WWWForm/AssetBundle (real HTTP). Whatever the phone would show is printed as one line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace UnityEngine {

public static class Time {
	internal const float step = 1 / 30f;
	internal static int frame;
	internal static float levelLoad;
	public static float time { get { return frame * step; } }
	public static float deltaTime { get { return step; } }
	public static float smoothDeltaTime { get { return step; } }
	public static float realtimeSinceStartup { get { return time; } }
	public static float timeSinceLevelLoad { get { return time - levelLoad; } }
}

public struct Touch {
	public Vector2 position;
}

public static class Input {
	internal static Touch[] current = new Touch[0];
	internal static bool down, held, up;
	internal static Vector3 mouse;
	internal static Vector3 accel = new Vector3(0, -1, 0);

	/// <summary>
	/// Sets this frame's touches; the first one is the mouse.
	/// </summary>
	internal static void Set(Vector2[] points) {
		bool was = held;
		current = points.Select(p => new Touch { position = p }).ToArray();
		held = points.Length > 0;
		down = held && !was;
		up = !held && was;
		if (held) mouse = points[0];
	}
	public static Vector3 mousePosition { get { return mouse; } }
	public static bool GetMouseButton(int button) { return button == 0 && held; }
	public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
	public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	public static int touchCount { get { return current.Length; } }
	public static Touch[] touches { get { return current; } }
	public static Vector3 acceleration { get { return accel; } }
}

public enum iPhoneOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }
public enum iPhoneScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }
public enum iPhoneNetworkReachability { NotReachable, ReachableViaWiFiNetwork = 2 }
public enum iPhoneKeyboardType { Default }

public static class iPhoneInput {
	internal static iPhoneOrientation m_Orientation = iPhoneOrientation.Portrait;
	public static Touch[] touches { get { return Input.touches; } }
	public static Vector3 acceleration { get { return Input.acceleration; } }
	public static iPhoneOrientation orientation { get { return m_Orientation; } }
}

public static class Screen {
	internal static int w = 320, h = 480;
	public static int width { get { return w; } }
	public static int height { get { return h; } }
	/// <summary>
	/// Portrait 320 x 480, landscape 480 x 320.
	/// </summary>
	internal static void Turn(bool landscape) {
		w = landscape ? 480 : 320;
		h = landscape ? 320 : 480;
	}
}

public static class iPhoneSettings {
	static iPhoneScreenOrientation orientation = iPhoneScreenOrientation.Portrait;
	public static bool screenCanDarken = true;
	/// <summary>
	/// Reachable only when WWW requests go to a server on this machine.
	/// </summary>
	public static iPhoneNetworkReachability internetReachability {
		get { return WWW.baseUrl != null ? iPhoneNetworkReachability.ReachableViaWiFiNetwork : iPhoneNetworkReachability.NotReachable; }
	}
	/// <summary>
	/// Turning the screen swaps its width and height, as the phone does.
	/// </summary>
	public static iPhoneScreenOrientation screenOrientation {
		get { return orientation; }
		set {
			orientation = value;
			Screen.Turn(value == iPhoneScreenOrientation.LandscapeLeft || value == iPhoneScreenOrientation.LandscapeRight);
		}
	}
}

public class iPhoneKeyboard {
	internal static iPhoneKeyboard current;
	public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown = true, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
	public string text;
	public bool done;
	public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType) {
		Debug.Phone("keyboard opens with \"" + text + "\"");
		return current = new iPhoneKeyboard { text = text };
	}
}

public static class Application {
	public static bool isEditor { get { return false; } }
	public static void LoadLevel(int index) { Player.pendingLevel = index; }
	public static void LoadLevel(string name) { Player.pendingLevel = name; }
	public static void OpenURL(string url) { Debug.Phone("opens " + url); }
}

public static class Debug {
	public static void Log(object message) { Console.WriteLine(message); }
	public static void Log(object message, Object context) { Log(message); }
	public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	/// <summary>
	/// One line saying what the phone would show.
	/// </summary>
	internal static void Phone(string what) { Console.WriteLine("[phone] " + what); }
	public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
}

/// <summary>
/// Gizmos are drawn only in the editor, which is not here.
/// </summary>
public static class Gizmos {
	public static Color color;
	public static void DrawLine(Vector3 from, Vector3 to) { }
	public static void DrawSphere(Vector3 center, float radius) { }
	public static void DrawWireSphere(Vector3 center, float radius) { }
}

public static class Resources {
	internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
	public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }
}

/// <summary>
/// Kept in a plain text file, a key a line; written at the end of every frame that changed it.
/// </summary>
public static class PlayerPrefs {
	static SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
	static bool dirty;
	internal static string file;

	internal static void Load(string path) {
		file = path;
		values.Clear();
		if (!File.Exists(path)) return;
		foreach (string line in File.ReadAllLines(path)) {
			string[] p = line.Split('\t');
			if (p.Length != 3) continue;
			values[p[0]] = p[1] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture)
				: p[1] == "float" ? (object)float.Parse(p[2], CultureInfo.InvariantCulture) : Regex.Unescape(p[2]);
		}
	}
	internal static void Flush() {
		if (!dirty || file == null) return;
		dirty = false;
		File.WriteAllLines(file, values.Select(v => v.Key + "\t" + Type(v.Value) + "\t" + Text(v.Value, true)));
	}
	static string Type(object v) { return v is int ? "int" : v is float ? "float" : "string"; }
	internal static string Text(object v, bool escaped) {
		if (v is float) return ((float)v).ToString("R", CultureInfo.InvariantCulture);
		string s = Convert.ToString(v, CultureInfo.InvariantCulture);
		return escaped ? s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t") : s;
	}
	internal static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }

	static T Get<T>(string key, T defaultValue) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
	static void Set(string key, object value) {
		object old;
		if (values.TryGetValue(key, out old) && old.Equals(value)) return;
		values[key] = value;
		dirty = true;
	}
	public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
	public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
	public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
	public static void SetInt(string key, int value) { Set(key, value); }
	public static void SetFloat(string key, float value) { Set(key, value); }
	public static void SetString(string key, string value) { Set(key, value); }
	public static bool HasKey(string key) { return values.ContainsKey(key); }
}

public class WWWForm {
	internal MultipartFormDataContent content = new MultipartFormDataContent();
	public void AddField(string fieldName, string value) { content.Add(new StringContent(value), fieldName); }
	public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) {
		var file = new ByteArrayContent(contents);
		file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(mimeType);
		content.Add(file, fieldName, fileName);
	}
}

/// <summary>
/// A real HTTP request. The WWW_BASE_URL setting, when given, replaces the scheme, host and port
/// of every address, so that the studio's addresses reach a server on this machine.
/// </summary>
public class WWW {
	internal static string baseUrl;
	static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
	Task<byte[]> task;
	string failure;

	public WWW(string url) : this(url, null) { }
	public WWW(string url, WWWForm form) {
		if (baseUrl != null) {
			Uri u = new Uri(url);
			url = baseUrl.TrimEnd('/') + u.PathAndQuery;
		}
		task = Fetch(url, form);
	}
	async Task<byte[]> Fetch(string url, WWWForm form) {
		try {
			HttpResponseMessage r = form == null ? await client.GetAsync(url) : await client.PostAsync(url, form.content);
			if (!r.IsSuccessStatusCode) failure = (int)r.StatusCode + " " + r.ReasonPhrase;
			return await r.Content.ReadAsByteArrayAsync();
		} catch (Exception e) {
			failure = e.Message;
			return new byte[0];
		}
	}
	/// <summary>
	/// The frames here run faster than the network, so the answer is waited for.
	/// </summary>
	public bool isDone { get { return task.Wait(TimeSpan.FromSeconds(20)); } }
	public string error { get { return isDone ? failure : null; } }
	public string text { get { return isDone ? Encoding.UTF8.GetString(task.Result) : ""; } }
	public AssetBundle assetBundle { get { return isDone && failure == null ? new AssetBundle(text) : null; } }
}

/// <summary>
/// A downloaded bundle; its file holds the name of its main asset, which comes as a blank
/// placeholder object.
/// </summary>
public class AssetBundle : Object {
	public Object mainAsset;
	internal AssetBundle(string contents) {
		mainAsset = Player.Asset(new GameObject(contents.Trim()));
	}
}
}
