/*
 * Stand-in for the Unity engine's math types (Vector2/3/4, Quaternion, Matrix4x4, Mathf, Color,
 * Rect, Random): the members the scripts call, with the real arithmetic.
 */
using System;
using System.Globalization;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero { get { return new Vector2(0, 0); } }
	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
	public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }
	public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	public override string ToString() { return ToString("F1"); }
	public string ToString(string format) { return "(" + Mathf.F(x, format) + ", " + Mathf.F(y, format) + ")"; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 right { get { return new Vector3(1, 0, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
	public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
	public void Normalize() { this = normalized; }
	public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
	public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
	public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
	public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
	public static float Angle(Vector3 a, Vector3 b) {
		float d = Mathf.Clamp(Dot(a.normalized, b.normalized), -1, 1);
		return (float)(Math.Acos(d) * Mathf.Rad2Deg);
	}
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator *(float d, Vector3 a) { return a * d; }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
	public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
	public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
	public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
	public override string ToString() { return ToString("F1"); }
	public string ToString(string format) { return "(" + Mathf.F(x, format) + ", " + Mathf.F(y, format) + ", " + Mathf.F(z, format) + ")"; }
}

public struct Vector4 {
	public float x, y, z, w;
	public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public float this[int i] {
		// Unity throws for an index outside 0 to 3. Here any index other than 0, 1 or 2 reads and
		// writes w.
		get { return i == 0 ? x : i == 1 ? y : i == 2 ? z : w; }
		set { if (i == 0) x = value; else if (i == 1) y = value; else if (i == 2) z = value; else w = value; }
	}
	public static implicit operator Vector4(Vector3 v) { return new Vector4(v.x, v.y, v.z, 0); }
	public static implicit operator Vector3(Vector4 v) { return new Vector3(v.x, v.y, v.z); }
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	public static Quaternion AngleAxis(float angle, Vector3 axis) {
		Vector3 n = axis.normalized;
		double h = angle * Mathf.Deg2Rad / 2;
		float s = (float)Math.Sin(h);
		return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
	}
	public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
	/// <summary>
	/// The rotation whose forward is the given direction and whose up lies toward Vector3.up.
	/// </summary>
	public static Quaternion LookRotation(Vector3 forward) {
		Vector3 f = forward.normalized;
		if (f == Vector3.zero) {
			Debug.Log("Look rotation viewing vector is zero");
			return identity;
		}
		Vector3 r = Vector3.Cross(Vector3.up, f).normalized;
		if (r == Vector3.zero) r = Vector3.right;
		Vector3 u = Vector3.Cross(f, r);
		// rotation matrix columns r, u, f turned into a quaternion
		float t = r.x + u.y + f.z;
		if (t > 0) {
			float s = (float)Math.Sqrt(t + 1) * 2;
			return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
		}
		if (r.x > u.y && r.x > f.z) {
			float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
			return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
		}
		if (u.y > f.z) {
			float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
			return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
		}
		float s2 = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
		return new Quaternion((f.x + r.z) / s2, (f.y + u.z) / s2, s2 / 4, (r.y - u.x) / s2);
	}
	public static Quaternion operator *(Quaternion a, Quaternion b) {
		return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Vector3 u = new Vector3(q.x, q.y, q.z);
		Vector3 t = 2 * Vector3.Cross(u, v);
		return v + q.w * t + Vector3.Cross(u, t);
	}
	public override string ToString() { return "(" + Mathf.F(x) + ", " + Mathf.F(y) + ", " + Mathf.F(z) + ", " + Mathf.F(w) + ")"; }
}

public struct Matrix4x4 {
	/// <summary>
	/// Unity's Matrix4x4 holds its 16 floats as fields, so copying a matrix copies them. Here the
	/// floats sit in an array made on first use, and a copy taken after that shares the array.
	/// Writing an element through either copy then changes both. A copy taken while the array is
	/// still null gets its own array.
	/// </summary>
	float[] m;
	float[] M { get { return m ?? (m = new float[16]); } }
	public float this[int row, int column] {
		get { return M[row * 4 + column]; }
		set { M[row * 4 + column] = value; }
	}
	public void SetRow(int i, Vector4 v) { for (int c = 0; c != 4; c++) this[i, c] = v[c]; }
	public Matrix4x4 transpose {
		get {
			Matrix4x4 r = new Matrix4x4();
			for (int i = 0; i != 16; i++) r[i % 4, i / 4] = this[i / 4, i % 4];
			return r;
		}
	}
	public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) {
		Matrix4x4 r = new Matrix4x4();
		for (int i = 0; i != 4; i++)
			for (int j = 0; j != 4; j++)
				for (int k = 0; k != 4; k++) r[i, j] += a[i, k] * b[k, j];
		return r;
	}
	public static Vector4 operator *(Matrix4x4 a, Vector4 v) {
		Vector4 r = new Vector4();
		for (int i = 0; i != 4; i++)
			for (int k = 0; k != 4; k++) r[i] += a[i, k] * v[k];
		return r;
	}
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color(float r, float g, float b) : this(r, g, b, 1) { }
	public static Color white { get { return new Color(1, 1, 1); } }
	public static Color black { get { return new Color(0, 0, 0); } }
	public static Color red { get { return new Color(1, 0, 0); } }
	public static Color green { get { return new Color(0, 1, 0); } }
	public static Color blue { get { return new Color(0, 0, 1); } }
	public static Color cyan { get { return new Color(0, 1, 1); } }
	public static Color magenta { get { return new Color(1, 0, 1); } }
	public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
	public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }
	public static Color Lerp(Color x, Color y, float t) {
		t = Mathf.Clamp01(t);
		return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
	}
	public override string ToString() { return "RGBA(" + Mathf.F(r, "F3") + ", " + Mathf.F(g, "F3") + ", " + Mathf.F(b, "F3") + ", " + Mathf.F(a, "F3") + ")"; }
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	/// <summary>
	/// These edges can only be read here. In Unity, setting xMin, yMin, xMax or yMax moves that
	/// edge and resizes the rect.
	/// </summary>
	public float xMin { get { return x; } }
	public float yMin { get { return y; } }
	public float xMax { get { return x + width; } }
	public float yMax { get { return y + height; } }
}

public static class Mathf {
	public const float PI = (float)Math.PI;
	public const float Infinity = float.PositiveInfinity;
	public const float Deg2Rad = PI / 180;
	public const float Rad2Deg = 180 / PI;
	public static float Abs(float f) { return Math.Abs(f); }
	public static float Sin(float f) { return (float)Math.Sin(f); }
	public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
	public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
	public static float Clamp01(float v) { return Clamp(v, 0, 1); }
	public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	public static float InverseLerp(float a, float b, float v) { return a == b ? 0 : Clamp01((v - a) / (b - a)); }
	internal static string F(float f, string format = "F1") { return f.ToString(format, CultureInfo.InvariantCulture); }
}

public static class Random {
	static System.Random rng = new System.Random();
	public static int seed { set { rng = new System.Random(value); } }
	/// <summary>
	/// Unity documents this value as covering 0 to 1 with both ends included. NextDouble never
	/// returns 1, so this stub never gives exactly 1.
	/// </summary>
	public static float value { get { return (float)rng.NextDouble(); } }
	/// <summary>
	/// Both ends included, as in Unity.
	/// </summary>
	public static float Range(float min, float max) { return min + (max - min) * (float)rng.NextDouble(); }
	/// <summary>
	/// max excluded; min when the range is empty.
	/// </summary>
	public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
}
}
