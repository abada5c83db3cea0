/*
 * Stand-in for the Unity engine's built-in components and assets: Camera (real projection),
 * colliders and Physics (world-space boxes and spheres), Renderer, Material, Shader, Mesh,
 * textures, TextMesh, ParticleEmitter, AudioSource and Animation with clips and events. Nothing is
 * drawn; each keeps its values so that the player's dumps can show them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine {

public class Camera : Behaviour {
	public float fieldOfView = 60;
	public bool orthographic;
	public float orthographicSize = 5;
	public float nearClipPlane = 0.3f;
	public int cullingMask = -1;
	public Color backgroundColor;

	public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
	public int pixelWidth { get { return Screen.width; } }
	public int pixelHeight { get { return Screen.height; } }
	float aspect { get { return (float)Screen.width / Screen.height; } }

	/// <summary>
	/// The enabled camera tagged MainCamera on an active object.
	/// </summary>
	public static Camera main {
		get { return Player.objects.Where(g => g.activeSelf && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
	}
	public static Camera mainCamera { get { return main; } }

	/// <summary>
	/// A screen point as a point in the camera's own space, at distance z in front of it.
	/// </summary>
	Vector3 Local(Vector3 p, float z) {
		float nx = 2 * p.x / Screen.width - 1, ny = 2 * p.y / Screen.height - 1;
		float h = orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
		return new Vector3(nx * h * aspect, ny * h, z);
	}
	public Ray ScreenPointToRay(Vector3 position) {
		Vector3 near = transform.position + transform.rotation * Local(position, nearClipPlane);
		return new Ray(near, orthographic ? transform.forward : near - transform.position);
	}
	public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + transform.rotation * Local(position, position.z); }
	public Vector3 WorldToScreenPoint(Vector3 position) {
		Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
		float h = orthographic ? orthographicSize : l.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
		return new Vector3((l.x / (h * aspect) + 1) * Screen.width / 2, (l.y / h + 1) * Screen.height / 2, l.z);
	}
}

public struct Ray {
	public Vector3 origin, direction;
	public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	public Vector3 GetPoint(float distance) { return origin + direction * distance; }
}

public struct RaycastHit {
	public Vector3 point;
	public float distance;
	public Collider collider;
	public Transform transform { get { return collider ? collider.transform : null; } }
}

public abstract class Collider : Behaviour {
	/// <summary>
	/// Distance along the ray to the shape, or -1 when the ray misses it.
	/// </summary>
	internal abstract float Hit(Ray ray);
	internal abstract bool Overlaps(Vector3 center, float radius);
	public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
		float d = Hit(ray);
		hitInfo = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = this };
		return d >= 0 && d <= distance;
	}
}

public class BoxCollider : Collider {
	public Vector3 center;
	public Vector3 size = Vector3.one;
	/// <summary>
	/// The box is tested as the world axis-aligned box around its eight transformed corners, so a
	/// rotated BoxCollider is hit and overlapped over a larger region than in Unity, which tests
	/// the rotated box itself.
	/// </summary>
	void Bounds(out Vector3 min, out Vector3 max) {
		min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		max = -min;
		for (int i = 0; i != 8; i++) {
			Vector3 p = transform.TransformPoint(center + Vector3.Scale(size / 2, new Vector3(i % 2 * 2 - 1, i / 2 % 2 * 2 - 1, i / 4 * 2 - 1)));
			min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
			max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
		}
	}
	internal override float Hit(Ray ray) {
		Vector3 min, max;
		Bounds(out min, out max);
		float near = float.MinValue, far = float.MaxValue;
		for (int a = 0; a != 3; a++) {
			float o = ((Vector4)ray.origin)[a], d = ((Vector4)ray.direction)[a], lo = ((Vector4)min)[a], hi = ((Vector4)max)[a];
			if (Math.Abs(d) < 1e-7f) {
				if (o < lo || o > hi) return -1;
				continue;
			}
			float t1 = (lo - o) / d, t2 = (hi - o) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
		}
		// A ray that starts inside the box gets a hit at distance 0 here, while Unity's raycasts
		// do not report a collider that contains the ray's origin.
		return near > far || far < 0 ? -1 : Math.Max(near, 0);
	}
	internal override bool Overlaps(Vector3 c, float radius) {
		Vector3 min, max;
		Bounds(out min, out max);
		Vector3 n = new Vector3(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y), Mathf.Clamp(c.z, min.z, max.z));
		return Vector3.Distance(n, c) <= radius;
	}
}

public class SphereCollider : Collider {
	public Vector3 center;
	public float radius = 0.5f;
	float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
	internal override float Hit(Ray ray) {
		Vector3 oc = ray.origin - transform.TransformPoint(center);
		float b = Vector3.Dot(oc, ray.direction), c = Vector3.Dot(oc, oc) - WorldRadius * WorldRadius;
		float disc = b * b - c;
		if (disc < 0) return -1;
		float t = -b - (float)Math.Sqrt(disc);
		if (t < 0) t = -b + (float)Math.Sqrt(disc);
		// In the same way, an origin inside the sphere (c <= 0) gives a hit at distance 0, where
		// Unity reports no hit.
		return t < 0 ? -1 : c <= 0 ? 0 : t;
	}
	internal override bool Overlaps(Vector3 c, float r) { return Vector3.Distance(c, transform.TransformPoint(center)) <= r + WorldRadius; }
}

public static class Physics {
	public const int DefaultRaycastLayers = ~(1 << 2);

	static IEnumerable<Collider> Colliders(int layerMask) {
		return Player.objects.Where(g => g.activeSelf && (layerMask & 1 << g.layer) != 0)
			.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
	}
	public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers); }
	/// <summary>
	/// Nearest first.
	/// </summary>
	public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) {
		var hits = new List<RaycastHit>();
		foreach (Collider c in Colliders(layerMask)) {
			RaycastHit h;
			if (c.Raycast(ray, out h, distance)) hits.Add(h);
		}
		return hits.OrderBy(h => h.distance).ToArray();
	}
	public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
		RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
		hitInfo = hits.FirstOrDefault();
		return hits.Length > 0;
	}
	public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) {
		return RaycastAll(new Ray(origin, direction), distance, layerMask).Length > 0;
	}
	public static bool CheckSphere(Vector3 position, float radius) {
		return Colliders(DefaultRaycastLayers).Any(c => c.Overlaps(position, radius));
	}
}

public class Renderer : Behaviour {
	public Material[] sharedMaterials = new Material[0];
	[NonSerialized] bool instanced;

	public Material sharedMaterial {
		get { return sharedMaterials.FirstOrDefault(); }
		set { sharedMaterials = new[] { value }; }
	}
	/// <summary>
	/// This renderer's own copies of its materials, made at the first call, as in Unity.
	/// </summary>
	public Material[] materials {
		get {
			if (!instanced) sharedMaterials = sharedMaterials.Select(m => m ? new Material(m) : m).ToArray();
			instanced = true;
			return sharedMaterials;
		}
	}
	public Material material { get { return materials.FirstOrDefault(); } }
	/// <summary>
	/// Seen by an enabled camera that renders this layer: some point of its bounds on screen. A
	/// TextMesh's bounds run down from its position, one unit a line, as with the upper anchor.
	/// </summary>
	public bool isVisible {
		get {
			TextMesh text = GetComponent<TextMesh>();
			int lines = text ? text.text.Split('\n').Length : 0;
			return enabled && gameObject.activeSelf && Player.ScreenPoint(gameObject, Enumerable.Range(0, 2 * lines + 1).Select(i => transform.TransformPoint(new Vector3(0, -i / 2f, 0))).ToArray()) != null;
		}
	}
}

public class MeshRenderer : Renderer { }

public class Shader : Object {
	internal static Dictionary<string, object> globals = new Dictionary<string, object>();
	public static void SetGlobalColor(string propertyName, Color color) { globals[propertyName] = color; }
	public static void SetGlobalFloat(string propertyName, float value) { globals[propertyName] = value; }
}

public class Material : Object {
	public Shader shader;
	Dictionary<string, object> values = new Dictionary<string, object>();

	public Material(Shader shader) { this.shader = shader; }
	public Material(Material source) {
		name = source.name;
		shader = source.shader;
		values = new Dictionary<string, object>(source.values);
	}
	T Get<T>(string key) { object v; return values.TryGetValue(key, out v) ? (T)v : default(T); }

	public Color GetColor(string propertyName) { return values.ContainsKey(propertyName) ? Get<Color>(propertyName) : Color.white; }
	public void SetColor(string propertyName, Color color) { values[propertyName] = color; }
	public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName); }
	public void SetTexture(string propertyName, Texture texture) { values[propertyName] = texture; }
	public void SetTextureOffset(string propertyName, Vector2 offset) { values[propertyName + " offset"] = offset; }
	public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
	/// <summary>
	/// Its main texture, colour and texture offsets, as the player's dump shows them.
	/// </summary>
	internal string Describe() {
		string d = mainTexture ? " texture " + mainTexture.name : "";
		foreach (var v in values)
			if (v.Key == "_Color" || v.Key.EndsWith(" offset")) d += " " + v.Key + " " + v.Value;
		return d;
	}
	public Vector2 mainTextureOffset { set { SetTextureOffset("_MainTex", value); } }
	public Vector2 mainTextureScale { set { values["_MainTex scale"] = value; } }
}

public class Mesh : Object {
	public Vector3[] vertices = new Vector3[0];
	public Vector3[] normals = new Vector3[0];
	public Vector2[] uv = new Vector2[0];
	public Vector2[] uv2 = new Vector2[0];
	public Color[] colors = new Color[0];
	public int[] triangles = new int[0];
	public int subMeshCount = 1;

	public void Clear() {
		vertices = new Vector3[0];
		normals = new Vector3[0];
		uv = new Vector2[0];
		uv2 = new Vector2[0];
		colors = new Color[0];
		triangles = new int[0];
	}
	/// <summary>
	/// The submesh argument is ignored and the single triangles array is replaced, whereas Unity
	/// keeps a separate index list for each submesh.
	/// </summary>
	public void SetTriangles(int[] triangles, int submesh) {
		if (triangles.Any(i => i < 0 || i >= vertices.Length)) throw new ArgumentException("Mesh.SetTriangles: index out of bounds");
		this.triangles = triangles;
	}
	/// <summary>
	/// Bounds and vertex order matter only to drawing, which the stand-in does not do.
	/// </summary>
	public void RecalculateBounds() { }
	public void Optimize() { }
}

public class MeshFilter : Component {
	public Mesh sharedMesh;
	/// <summary>
	/// The getter returns the shared mesh itself, so edits made through it reach every filter that
	/// shares the mesh; Unity's mesh getter instead makes and returns the filter's own copy on
	/// first access.
	/// </summary>
	public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
}

public enum TextureFormat { ARGB32 = 5 }

public class Texture : Object {
	public int width, height;
}

public class Texture2D : Texture {
	public Texture2D(int width, int height) { this.width = width; this.height = height; }
	public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
	/// <summary>
	/// Nothing is rendered here, so the pixels read from the screen stay blank.
	/// </summary>
	public void ReadPixels(Rect source, int destX, int destY) { }

	/// <summary>
	/// A real PNG (8-bit RGBA) of the texture's blank pixels.
	/// </summary>
	public byte[] EncodeToPNG() {
		var png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
		var header = new MemoryStream();
		var w = new BinaryWriter(header);
		w.Write(BigEndian(width));
		w.Write(BigEndian(height));
		w.Write(new byte[] { 8, 6, 0, 0, 0 });
		Chunk(png, "IHDR", header.ToArray());
		var data = new MemoryStream();
		using (var z = new ZLibStream(data, CompressionLevel.Optimal, true))
			for (int y = 0; y != height; y++) z.Write(new byte[1 + width * 4], 0, 1 + width * 4);
		Chunk(png, "IDAT", data.ToArray());
		Chunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}
	static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
	static void Chunk(Stream s, string type, byte[] data) {
		byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
		uint crc = 0xffffffff;
		foreach (byte b in body) {
			crc ^= b;
			for (int k = 0; k != 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ crc >> 1 : crc >> 1;
		}
		s.Write(BigEndian(data.Length), 0, 4);
		s.Write(body, 0, body.Length);
		s.Write(BigEndian((int)~crc), 0, 4);
	}
}

public class RenderTexture : Texture {
	public static RenderTexture active;
	public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
}

public class TextMesh : Component {
	public string text = "";
}

public class TextAsset : Object {
	public string text { get; private set; }
	public TextAsset(string text) { this.text = text; }
}

public class ParticleEmitter : Behaviour {
	public bool emit;
	public Vector3 worldVelocity;
	/// <summary>
	/// How many times Emit was called.
	/// </summary>
	public int emitted;
	/// <summary>
	/// This only counts the call; Unity's Emit() spawns a random number of particles between the
	/// emitter's minimum and maximum emission.
	/// </summary>
	public void Emit() { emitted++; }
}

public class AudioClip : Object {
	public float length;
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public bool loop, mute;
	public bool playOnAwake = true;
	public float time;
	[NonSerialized] bool playing;
	public bool isPlaying { get { return playing; } }

	void Awake() { if (playOnAwake && clip) Play(); }
	public void Play() { playing = true; }
	public void Stop() { playing = false; time = 0; }
	internal void Advance(float dt) {
		if (!playing) return;
		time += dt;
		if (clip && time >= clip.length) {
			if (loop) time -= clip.length;
			else Stop();
		}
	}
}

public enum WrapMode { Default = 0, Loop = 2, ClampForever = 8 }
public enum AnimationBlendMode { Blend = 0, Additive = 1 }

public class AnimationEvent {
	public float time;
	public string functionName;
}

public class AnimationClip : Object {
	public float length;
	public WrapMode wrapMode;
	public AnimationEvent[] events = new AnimationEvent[0];
	public void AddEvent(AnimationEvent evt) { events = events.Concat(new[] { evt }).OrderBy(e => e.time).ToArray(); }
}

public class AnimationState {
	public string name;
	public AnimationClip clip;
	public float time, weight;
	public float speed = 1;
	public int layer;
	public bool enabled;
	public WrapMode wrapMode;
	public AnimationBlendMode blendMode;
	public float normalizedTime {
		get { return clip.length > 0 ? time / clip.length : 0; }
		set { time = value * clip.length; }
	}
}

public class Animation : Behaviour {
	/// <summary>
	/// The default clip, which Play() plays.
	/// </summary>
	public AnimationClip clip;
	public AnimationClip[] clips = new AnimationClip[0];
	public bool playAutomatically = true;
	[NonSerialized] List<AnimationState> states;

	void Awake() { if (playAutomatically) Play(); }

	List<AnimationState> States {
		get {
			if (states == null) {
				states = new List<AnimationState>();
				foreach (AnimationClip c in clips) states.Add(new AnimationState { name = c.name, clip = c, wrapMode = c.wrapMode });
			}
			return states;
		}
	}
	public AnimationState this[string name] { get { return States.FirstOrDefault(s => s.name == name); } }

	public bool Play() { return clip && Play(clip.name); }
	/// <summary>
	/// Stops the other states of the same layer; a state that already plays goes on without
	/// rewinding.
	/// </summary>
	public bool Play(string animation) {
		AnimationState s = this[animation];
		if (s == null) {
			Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
			return false;
		}
		foreach (AnimationState o in States)
			if (o != s && o.layer == s.layer) { o.enabled = false; o.time = 0; }
		s.enabled = true;
		return true;
	}
	/// <summary>
	/// This switches at once, as Play does; Unity's CrossFade blends the states' weights over a
	/// fade time, 0.3 seconds by default.
	/// </summary>
	public void CrossFade(string animation) { Play(animation); }
	public void Stop() {
		foreach (AnimationState s in States) { s.enabled = false; s.time = 0; }
	}
	public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
	public bool isPlaying { get { return States.Any(s => s.enabled); } }
	internal string playing { get { return string.Join(",", States.Where(s => s.enabled).Select(s => s.name)); } }

	/// <summary>
	/// Moves the playing states on by dt and sends each event passed to this object, as Unity does.
	/// </summary>
	internal void Advance(float dt) {
		foreach (AnimationState s in States.ToList()) {
			if (!s.enabled) continue;
			float from = s.time, to = s.time + dt * s.speed;
			s.time = to;
			foreach (AnimationEvent e in s.clip.events)
				if ((e.time > from || from == 0 && e.time == 0) && e.time <= to) {
					gameObject.SendMessage(e.functionName);
					if (!s.enabled || s.time != to) break;
				}
			if (!s.enabled || s.time != to || to < s.clip.length) continue;
			if (s.wrapMode == WrapMode.Loop) s.time = s.clip.length > 0 ? to % s.clip.length : 0;
			else if (s.wrapMode == WrapMode.ClampForever) s.time = s.clip.length;
			else { s.enabled = false; s.time = 0; }
		}
	}
}
}
