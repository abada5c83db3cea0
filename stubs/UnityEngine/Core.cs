/*
 * Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
 * MonoBehaviour and Transform, with Unity's life cycle, messages, coroutines, Invoke,
 * Instantiate, AddComponent and Destroy as Player runs them frame by frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public class Object {
	[NonSerialized] internal string m_Name = "";
	[NonSerialized] internal bool destroyed;

	public string name {
		get { Component c = this as Component; return c != null && c.go != null ? c.go.m_Name : m_Name; }
		set { Component c = this as Component; if (c != null && c.go != null) c.go.m_Name = value; else m_Name = value; }
	}

	static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
	public static implicit operator bool(Object o) { return !Dead(o); }
	public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
	public static bool operator !=(Object a, Object b) { return !(a == b); }
	public override bool Equals(object o) { return o is Object && this == (Object)o; }
	public override int GetHashCode() { return base.GetHashCode(); }
	public override string ToString() { return name + " (" + GetType().Name + ")"; }

	public static void Destroy(Object obj) { Destroy(obj, 0); }
	public static void Destroy(Object obj, float t) { if (obj) Player.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

	public static Object Instantiate(Object original) { return Player.Clone(original); }
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		Object copy = Player.Clone(original);
		Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
		t.position = position;
		t.rotation = rotation;
		return copy;
	}

	public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
	/// <summary>
	/// Components of active objects in the scene, in an array of the asked type.
	/// </summary>
	public static Object[] FindObjectsOfType(Type type) {
		var found = Player.objects.Where(g => g.activeSelf).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		Array result = Array.CreateInstance(type, found.Length);
		Array.Copy(found, result, found.Length);
		return (Object[])result;
	}
}

public sealed class GameObject : Object {
	[NonSerialized] internal List<Component> components = new List<Component>();
	[NonSerialized] internal bool activeSelf = true;
	[NonSerialized] internal bool isAsset;
	public Transform transform;
	public int layer;
	public string tag = "Untagged";

	public GameObject() : this("New Game Object") { }
	public GameObject(string name) {
		m_Name = name;
		transform = (Transform)Attach(new Transform());
		Player.objects.Add(this);
	}

	internal Component Attach(Component c) {
		c.go = this;
		components.Add(c);
		return c;
	}

	public bool active {
		get { return activeSelf; }
		set {
			if (activeSelf == value) return;
			activeSelf = value;
			if (isAsset || destroyed) return;
			foreach (Behaviour b in components.OfType<Behaviour>().ToList()) {
				if (value) Player.Wake(b);
				else if (b.enabled && b.awoken) Player.Call(b, "OnDisable");
			}
			if (!value) Player.coroutines.RemoveAll(r => r.owner.go == this);
		}
	}

	public void SetActiveRecursively(bool state) {
		active = state;
		foreach (Transform child in transform.children.ToList()) child.gameObject.SetActiveRecursively(state);
	}

	public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
	public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
	public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
	/// <summary>
	/// Depth first over this object and its children, active objects only.
	/// </summary>
	public Component GetComponentInChildren(Type type) {
		if (!activeSelf) return null;
		Component c = GetComponent(type);
		foreach (Transform child in transform.children) c = c ?? child.gameObject.GetComponentInChildren(type);
		return c;
	}
	public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }

	public Component AddComponent(Type type) {
		foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			if (!GetComponent(r.m_Type)) AddComponent(r.m_Type);
		Component c = (Component)Activator.CreateInstance(type, true);
		Player.FillSerialized(c);
		Attach(c);
		// While Player.loading is set, the component is not woken here, unlike Unity, where
		// AddComponent runs Awake, and OnEnable when enabled, before returning on an active
		// object.
		if (!Player.loading && !isAsset) Player.Wake(c as Behaviour);
		return c;
	}
	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Collider collider { get { return GetComponent<Collider>(); } }
	public Animation animation { get { return GetComponent<Animation>(); } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }

	public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
	public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
	public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
	public void SendMessage(string methodName, object value, SendMessageOptions options) {
		bool received = false;
		foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
			received |= Player.Call(b, methodName, value, true);
		if (!received && options == SendMessageOptions.RequireReceiver)
			Debug.LogError("SendMessage " + methodName + " has no receiver!");
	}

	public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
	public void BroadcastMessage(string methodName, object value, SendMessageOptions options) {
		var all = new List<GameObject>();
		Player.Collect(this, all, true);
		bool received = false;
		foreach (GameObject g in all)
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				received |= Player.Call(b, methodName, value, true);
		if (!received && options == SendMessageOptions.RequireReceiver)
			Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
	}
}

public class Component : Object {
	[NonSerialized] internal GameObject go;
	public GameObject gameObject { get { return go; } }
	public Transform transform { get { return go.transform; } }
	public Renderer renderer { get { return go.renderer; } }
	public Collider collider { get { return go.collider; } }
	public Animation animation { get { return go.animation; } }
	public AudioSource audio { get { return go.audio; } }
	public Component GetComponent(Type type) { return go.GetComponent(type); }
	public Component GetComponent(string type) { return go.GetComponent(type); }
	public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
	public void SendMessage(string methodName) { go.SendMessage(methodName); }
	public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
	public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
	public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }
}

public class Behaviour : Component {
	bool m_Enabled = true;
	[NonSerialized] internal bool awoken, started;
	public bool enabled {
		get { return m_Enabled; }
		set {
			if (m_Enabled == value) return;
			m_Enabled = value;
			if (go != null && go.activeSelf && awoken && !destroyed) Player.Call(this, value ? "OnEnable" : "OnDisable");
		}
	}
}

public class MonoBehaviour : Behaviour {
	[NonSerialized] internal Action update, lateUpdate;

	public static void print(object message) { Debug.Log(message); }

	public Coroutine StartCoroutine(IEnumerator routine) {
		Coroutine c = new Coroutine { routine = routine, owner = this };
		Player.coroutines.Add(c);
		Player.Step(c);
		return c;
	}

	public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
	public void InvokeRepeating(string methodName, float time, float repeatRate) {
		Player.invokes.Add(new Player.Invocation { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
	}
}

public class Transform : Component {
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = Vector3.one;
	[NonSerialized] internal Transform m_Parent;
	[NonSerialized] internal List<Transform> children = new List<Transform>();

	/// <summary>
	/// Setting it keeps the world position and rotation, as in Unity; a child of a prefab is part
	/// of the prefab.
	/// </summary>
	public Transform parent {
		get { return m_Parent; }
		// Only position and rotation are restored and localScale is left as it was, so the world
		// scale changes with the new parent's; Unity's parent setter also keeps the world scale.
		set {
			Vector3 p = position;
			Quaternion r = rotation;
			SetParent(value);
			if (value != null && value.go.isAsset) Player.Asset(go);
			position = p;
			rotation = r;
		}
	}
	internal void SetParent(Transform value) {
		if (m_Parent != null) m_Parent.children.Remove(this);
		m_Parent = value;
		if (value != null) value.children.Add(this);
	}

	public Vector3 position {
		get { return m_Parent != null ? m_Parent.TransformPoint(localPosition) : localPosition; }
		set { localPosition = m_Parent != null ? m_Parent.InverseTransformPoint(value) : value; }
	}
	public Quaternion rotation {
		get { return m_Parent != null ? m_Parent.rotation * localRotation : localRotation; }
		set { localRotation = m_Parent != null ? Quaternion.Inverse(m_Parent.rotation) * value : value; }
	}
	public Vector3 lossyScale { get { return m_Parent != null ? Vector3.Scale(m_Parent.lossyScale, localScale) : localScale; } }
	public Vector3 forward { get { return rotation * Vector3.forward; } }
	public Vector3 right { get { return rotation * Vector3.right; } }
	public Vector3 up { get { return rotation * Vector3.up; } }

	public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
	public Vector3 InverseTransformPoint(Vector3 p) {
		Vector3 s = lossyScale;
		return Vector3.Scale(new Vector3(1 / s.x, 1 / s.y, 1 / s.z), Quaternion.Inverse(rotation) * (p - position));
	}
	/// <summary>
	/// Moves along the object's own axes.
	/// </summary>
	public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }

	public int childCount { get { return children.Count; } }
	public int GetChildCount() { return children.Count; }
	public Transform GetChild(int index) { return children[index]; }
}

public class YieldInstruction { }

public sealed class Coroutine : YieldInstruction {
	internal IEnumerator routine;
	internal MonoBehaviour owner;
	internal float until;
	internal bool done;
}

public sealed class WaitForSeconds : YieldInstruction {
	internal float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute {
	internal Type m_Type;
	/// <summary>
	/// This takes one type, while Unity's attribute also has constructors for two and three
	/// required types.
	/// </summary>
	public RequireComponent(Type requiredComponent) { m_Type = requiredComponent; }
}
public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
public sealed class ExecuteInEditMode : Attribute { }
public sealed class HideInInspector : Attribute { }
public sealed class ContextMenu : Attribute {
	public string menuItem;
	public ContextMenu(string name) { menuItem = name; }
}
}
