// Stand-in for the Unity engine, written from this project's scripts; it is not Unity.
// The vector, colour and number helpers that the scripts use.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator *(float f, Vector3 a) => a * f;
		public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		public override string ToString() => string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
	}

	// Only the Euler angles are kept: nothing here is drawn.
	public struct Quaternion
	{
		Vector3 euler;

		public static Quaternion Euler(float x, float y, float z) => new Quaternion { euler = new Vector3(x, y, z) };
		public Vector3 eulerAngles => euler;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color operator +(Color p, Color q) => new Color(p.r + q.r, p.g + q.g, p.b + q.b, p.a + q.a);
		public static Color operator *(float f, Color p) => new Color(f * p.r, f * p.g, f * p.b, f * p.a);

		public override string ToString() => string.Format("({0:0.00}, {1:0.00}, {2:0.00})", r, g, b);
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Random
	{
		static System.Random r = new System.Random();

		public static void InitState(int seed) => r = new System.Random(seed);

		// The upper bound is left out, as in Unity's int version.
		public static int Range(int min, int max) => r.Next(min, max);
	}

	public static class LayerMask
	{
		/// <summary>
		/// Only these two names are known, coin fixed at layer 8; any other layer gives -1 here,
		/// where Unity returns the number the project settings give it.
		/// </summary>
		public static int NameToLayer(string name) => name == "Default" ? 0 : name == "coin" ? 8 : -1;
	}
}
