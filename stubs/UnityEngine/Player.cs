/*
 * Stand-in for the Unity player and the phone's touch screen: runs the scene frame by frame as
 * the engine does (Start, Update, Invoke, coroutines, animation, LateUpdate, then Destroy and level
 * loads at the end of the frame), builds the registered levels, and takes the typed commands of
 * the device (see the README) from a TextReader.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static partial class Player {
	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
	internal static List<Coroutine> coroutines = new List<Coroutine>();
	internal static List<Invocation> invokes = new List<Invocation>();
	internal static bool loading;
	internal static object pendingLevel;
	static List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();

	internal class Invocation {
		public MonoBehaviour owner;
		public string method;
		public float at, rate;
	}

	#region levels and assets
	/// <summary>
	/// Registers the next level index; build makes its objects, as the scene file would.
	/// </summary>
	public static void AddLevel(string name, Action build) { levels.Add(new KeyValuePair<string, Action>(name, build)); }

	/// <summary>
	/// The level a script has just asked Application.LoadLevel for, taken back.
	/// </summary>
	public static object TakeLevelRequest() {
		object level = pendingLevel;
		pendingLevel = null;
		return level;
	}

	/// <summary>
	/// Takes an object out of the scene: a prefab or other asset that only Instantiate brings in.
	/// </summary>
	public static T Asset<T>(T asset) where T : Object {
		var all = new List<GameObject>();
		if (asset is GameObject) Collect(asset as GameObject, all, false);
		foreach (GameObject g in all) {
			g.isAsset = true;
			objects.Remove(g);
		}
		return asset;
	}
	public static T Resource<T>(string path, T asset) where T : Object { Resources.assets[path] = Asset(asset); return asset; }

	/// <summary>
	/// A fresh start: an empty scene at time 0, the PlayerPrefs file read (the PLAYER_PREFS setting,
	/// else PlayerPrefs.txt in the working folder), then level 0 loaded.
	/// </summary>
	public static void Start(string prefsFile = null) {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		foreach (GameObject g in objects) {
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
		}
		objects.Clear();
		coroutines.Clear();
		invokes.Clear();
		destroyQueue.Clear();
		Resources.assets.Clear();
		Time.frame = 0;
		Input.Set(new Vector2[0]);
		Input.accel = new Vector3(0, -1, 0);
		iPhoneInput.m_Orientation = iPhoneOrientation.Portrait;
		iPhoneSettings.screenOrientation = iPhoneScreenOrientation.Portrait;
		PlayerPrefs.Load(prefsFile ?? Environment.GetEnvironmentVariable("PLAYER_PREFS") ?? "PlayerPrefs.txt");
		WWW.baseUrl = Environment.GetEnvironmentVariable("WWW_BASE_URL");
		Load(0);
	}

	static void Load(object level) {
		int index = level is int ? (int)level : levels.FindIndex(l => l.Key == (string)level);
		if (index < 0 || index >= levels.Count) {
			Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
			return;
		}
		foreach (GameObject g in objects.Where(o => o.transform.m_Parent == null).ToList()) DestroyNow(g);
		coroutines.Clear();
		invokes.Clear();
		destroyQueue.Clear();
		Time.levelLoad = Time.time;
		loading = true;
		try {
			levels[index].Value();
		} finally {
			loading = false;
		}
		Console.WriteLine("[player] level " + index + " loaded");
		foreach (GameObject g in objects.ToList())
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) Wake(b);
	}
	#endregion

	#region the frame
	public static void Frame() {
		Time.frame++;
		foreach (Behaviour b in Live()) {
			if (b.started || !b.enabled || !b.go.activeSelf || b.destroyed) continue;
			b.started = true;
			MonoBehaviour m = b as MonoBehaviour;
			if (m == null) continue;
			m.update = Fast(m, "Update");
			m.lateUpdate = Fast(m, "LateUpdate");
			Call(m, "Start");
		}
		foreach (MonoBehaviour m in Live().OfType<MonoBehaviour>())
			if (m.started && m.update != null && Running(m)) Safe(m.update);
		foreach (Invocation i in invokes.ToList()) {
			if (i.owner.destroyed) invokes.Remove(i);
			else if (i.at <= Time.time + 1e-4f) {
				if (i.rate < 0) invokes.Remove(i);
				else i.at += i.rate;
				Call(i.owner, i.method);
			}
		}
		foreach (Coroutine c in coroutines.ToList())
			if (!c.done && coroutines.Contains(c) && Ready(c)) Step(c);
		foreach (Behaviour b in Live()) {
			if (!Running(b)) continue;
			if (b is Animation) ((Animation)b).Advance(Time.step);
			if (b is AudioSource) ((AudioSource)b).Advance(Time.step);
		}
		foreach (MonoBehaviour m in Live().OfType<MonoBehaviour>())
			if (m.started && m.lateUpdate != null && Running(m)) Safe(m.lateUpdate);
		foreach (var d in destroyQueue.ToList())
			if (d.Value <= Time.time + 1e-4f) {
				destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
		if (pendingLevel != null) {
			object level = pendingLevel;
			pendingLevel = null;
			Load(level);
		}
		PlayerPrefs.Flush();
	}

	static List<Behaviour> Live() { return objects.ToList().SelectMany(g => g.components.OfType<Behaviour>()).ToList(); }
	static bool Running(Behaviour b) { return b.enabled && b.go.activeSelf && !b.destroyed; }
	static void Safe(Action a) {
		try {
			a();
		} catch (Exception e) {
			Report(e);
		}
	}
	static void Report(Exception e) {
		if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
		Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim());
	}
	#endregion

	#region life cycle and messages
	static Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

	/// <summary>
	/// The methods of that name taking no parameter or one, the object's own class first, private
	/// ones of its base classes too.
	/// </summary>
	static MethodInfo[] Methods(Type type, string name) {
		MethodInfo[] found;
		string key = type.FullName + ":" + name;
		if (methodCache.TryGetValue(key, out found)) return found;
		var list = new List<MethodInfo>();
		for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
				.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
		return methodCache[key] = list.ToArray();
	}

	static Action Fast(MonoBehaviour m, string name) {
		MethodInfo mi = Methods(m.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0 && x.ReturnType == typeof(void));
		return mi == null ? null : (Action)Delegate.CreateDelegate(typeof(Action), m, mi);
	}

	/// <summary>
	/// Calls the method on this component if it has one that takes no parameter or one of the
	/// value's type; an IEnumerator it returns is started as a coroutine. Says whether it had one.
	/// </summary>
	internal static bool Call(Behaviour b, string name, object value = null, bool message = false) {
		foreach (MethodInfo m in Methods(b.GetType(), name)) {
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1 && (value == null || !ps[0].ParameterType.IsInstanceOfType(value))) continue;
			try {
				object r = m.Invoke(b, ps.Length == 0 ? null : new[] { value });
				if (r is IEnumerator && b is MonoBehaviour) ((MonoBehaviour)b).StartCoroutine((IEnumerator)r);
			} catch (Exception e) {
				Report(e);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Awake the first time the object is active, then OnEnable if the component is enabled.
	/// </summary>
	internal static void Wake(Behaviour b) {
		if (b == null || !b.go.activeSelf || b.go.isAsset || b.destroyed) return;
		if (!b.awoken) {
			b.awoken = true;
			Call(b, "Awake");
		}
		if (b.enabled && !b.destroyed) Call(b, "OnEnable");
	}

	internal static void Collect(GameObject g, List<GameObject> into, bool activeOnly) {
		if (!activeOnly || g.activeSelf) into.Add(g);
		foreach (Transform child in g.transform.children) Collect(child.gameObject, into, activeOnly);
	}

	static void DestroyNow(Object o) {
		if (o.destroyed) return;
		var all = new List<GameObject>();
		if (o is GameObject) Collect((GameObject)o, all, false);
		Component single = o as Component;
		foreach (Behaviour b in single != null ? new[] { single }.OfType<Behaviour>() : all.SelectMany(g => g.components.OfType<Behaviour>()).ToList()) {
			if (b.enabled && b.awoken && b.go.activeSelf) Call(b, "OnDisable");
			if (b.awoken) Call(b, "OnDestroy");
		}
		if (single != null) single.go.components.Remove(single);
		foreach (GameObject g in all) {
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			objects.Remove(g);
		}
		if (o is GameObject) ((GameObject)o).transform.SetParent(null);
		o.destroyed = true;
		coroutines.RemoveAll(c => c.owner.destroyed);
		invokes.RemoveAll(i => i.owner.destroyed);
	}
	#endregion

	#region coroutines
	static bool Ready(Coroutine c) {
		if (!Running(c.owner)) return false;
		object y = c.routine.Current;
		if (y is WaitForSeconds) return Time.time + 1e-4f >= c.until;
		if (y is WWW) return ((WWW)y).isDone;
		if (y is Coroutine) return ((Coroutine)y).done;
		return true;
	}

	internal static void Step(Coroutine c) {
		bool more;
		try {
			more = c.routine.MoveNext();
		} catch (Exception e) {
			Report(e);
			more = false;
		}
		if (!more) {
			c.done = true;
			coroutines.Remove(c);
		} else if (c.routine.Current is WaitForSeconds) c.until = Time.time + ((WaitForSeconds)c.routine.Current).seconds;
	}
	#endregion

	#region Instantiate and AddComponent
	/// <summary>
	/// Copies the whole hierarchy with its components and their serialized fields; a field that
	/// points inside the copy points to the copy, assets and other objects stay.
	/// </summary>
	internal static Object Clone(Object original) {
		var map = new Dictionary<Object, Object>();
		GameObject src = original as GameObject ?? ((Component)original).go;
		GameObject copy = CopyTree(src, map);
		foreach (var pair in map.ToList())
			if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
		copy.m_Name = src.m_Name + "(Clone)";
		var all = new List<GameObject>();
		Collect(copy, all, false);
		if (!loading)
			foreach (GameObject g in all)
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) Wake(b);
		return original is GameObject ? copy : map[original];
	}

	static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map) {
		GameObject g = new GameObject(src.m_Name) { layer = src.layer, tag = src.tag, activeSelf = src.activeSelf };
		map[src] = g;
		map[src.transform] = g.transform;
		g.transform.localPosition = src.transform.localPosition;
		g.transform.localRotation = src.transform.localRotation;
		g.transform.localScale = src.transform.localScale;
		foreach (Component c in src.components)
			if (!(c is Transform)) map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType(), true));
		foreach (Transform child in src.transform.children) CopyTree(child.go, map).transform.SetParent(g.transform);
		return g;
	}

	/// <summary>
	/// The fields Unity's serializer keeps: public ones and, of its own classes, all but those
	/// marked NonSerialized.
	/// </summary>
	static IEnumerable<FieldInfo> Serialized(Type type) {
		for (Type t = type; t != typeof(Component) && t != typeof(object); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || t.Assembly == typeof(Object).Assembly)) yield return f;
	}
	static bool Plain(Type t) { return t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false); }

	static void CopyFields(object from, object to, Dictionary<Object, Object> map) {
		foreach (FieldInfo f in Serialized(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
	}
	static object CopyValue(object v, Dictionary<Object, Object> map) {
		Object o = v as Object;
		Array a = v as Array;
		if (v == null) return null;
		if (!ReferenceEquals(o, null)) {
			Object c;
			return map.TryGetValue(o, out c) ? c : o;
		}
		if (a != null) {
			Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
			for (int i = 0; i != a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
			return r;
		}
		if (v.GetType().IsValueType || v is string) return v;
		if (!Plain(v.GetType())) return null;
		object copy = Activator.CreateInstance(v.GetType(), true);
		CopyFields(v, copy, map);
		return copy;
	}

	/// <summary>
	/// As the serializer leaves a new script: a [Serializable] plain class made (private
	/// constructor too), an empty array and an empty string where the field was null.
	/// </summary>
	internal static void FillSerialized(object c) {
		if (c.GetType().Assembly == typeof(Object).Assembly) return;
		foreach (FieldInfo f in Serialized(c.GetType())) {
			if (f.GetValue(c) != null) continue;
			if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			else if (f.FieldType == typeof(string)) f.SetValue(c, "");
			else if (Plain(f.FieldType)) {
				object p = Activator.CreateInstance(f.FieldType, true);
				FillSerialized(p);
				f.SetValue(c, p);
			}
		}
	}
	#endregion
}
}
