// Stand-in for the Unity engine's maths types: the arithmetic that the scripts read back.
namespace UnityEngine;
using System;

public struct Vector3
{
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static readonly Vector3 zero = new(0, 0, 0), one = new(1, 1, 1), up = new(0, 1, 0), right = new(1, 0, 0), forward = new(0, 0, 1);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	public float magnitude => MathF.Sqrt(Dot(this, this));
	/// <summary>
	/// A zero vector gives NaN components here, whereas Unity's normalized returns zero.
	/// </summary>
	public Vector3 normalized => this * (1 / magnitude);
	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Quaternion
{
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static readonly Quaternion identity = new(0, 0, 0, 1);
	public static Quaternion operator *(Quaternion a, Quaternion b) => new(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
		a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	public static Vector3 operator *(Quaternion q, Vector3 v) { var r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q); return new(r.x, r.y, r.z); }
	public static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);
	static Quaternion Norm(Quaternion q) { float m = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w); return new(q.x / m, q.y / m, q.z / m, q.w / m); }
	public static Quaternion AngleAxis(float angle, Vector3 axis) { var a = axis.normalized * MathF.Sin(angle * Mathf.Deg2Rad / 2); return new(a.x, a.y, a.z, MathF.Cos(angle * Mathf.Deg2Rad / 2)); }
	public static Quaternion Euler(Vector3 e) => AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, Vector3.right) * AngleAxis(e.z, Vector3.forward);
	public static Quaternion LookRotation(Vector3 forward) { var f = forward.normalized; return Euler(new(-MathF.Asin(f.y) * Mathf.Rad2Deg, MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0)); }
	/// <summary>
	/// Opposite vectors give a zero quaternion and NaN after Norm, whereas Unity returns a half
	/// turn.
	/// </summary>
	public static Quaternion FromToRotation(Vector3 from, Vector3 to) { var c = Vector3.Cross(from.normalized, to.normalized); return Norm(new(c.x, c.y, c.z, 1 + Vector3.Dot(from.normalized, to.normalized))); }
	public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
	{
		t = Mathf.Clamp01(t);
		float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, s = d < 0 ? -1 : 1, angle = MathF.Acos(Math.Min(d * s, 1)), sin = MathF.Sin(angle);
		float wa = sin < 1e-5f ? 1 - t : MathF.Sin((1 - t) * angle) / sin, wb = s * (sin < 1e-5f ? t : MathF.Sin(t * angle) / sin);
		return Norm(new(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w));
	}
}

public struct Color
{
	public float r, g, b, a;
	public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static readonly Color black = new(0, 0, 0), white = new(1, 1, 1), red = new(1, 0, 0);
	public static Color Lerp(Color x, Color y, float t) { t = Mathf.Clamp01(t); return new(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t); }
}

public static class Mathf
{
	public const float PI = MathF.PI, Deg2Rad = PI / 180, Rad2Deg = 180 / PI;
	public static float Sin(float f) => MathF.Sin(f);
	public static float Cos(float f) => MathF.Cos(f);
	public static float Pow(float f, float p) => MathF.Pow(f, p);
	public static float Clamp01(float f) => Math.Clamp(f, 0, 1);
	public static int Min(int a, int b) => Math.Min(a, b);
}

public struct Rect
{
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}
