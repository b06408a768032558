// Stand-in for the Unity engine's value types and static helpers (UnityEngine), with the members the games call.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);

		public float sqrMagnitude => x * x + y * y + z * z;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

		public override bool Equals(object other) => other is Vector3 v && this == v;
		public override int GetHashCode() => (x, y, z).GetHashCode();
		/// <summary>
		/// Only x and y are printed here, with up to two decimals; Unity's Vector3 text also shows
		/// z.
		/// </summary>
		public override string ToString() => $"({x:0.##}, {y:0.##})";

		public static Vector3 Normalize(Vector3 value)
		{
			float length = (float)Math.Sqrt(value.sqrMagnitude);
			return length > 1e-5f ? value / length : zero;
		}

		public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a - b).sqrMagnitude);
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

		public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
		{
			Vector3 toTarget = (Vector3)target - current;
			float distance = (float)Math.Sqrt(toTarget.sqrMagnitude);
			return distance <= maxDistanceDelta ? target : (Vector3)current + toTarget / distance * maxDistanceDelta;
		}
	}

	// Plain: a rotation is kept as its angles, which is all the 2D games turn by.
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity => new Quaternion();

		public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black => new Color(0, 0, 0, 1);
		public static Color white => new Color(1, 1, 1, 1);

		/// <summary>
		/// Channels must match exactly here, while Unity's Color equality allows a tiny difference.
		/// </summary>
		public static bool operator ==(Color x, Color y) => (x.r, x.g, x.b, x.a) == (y.r, y.g, y.b, y.a);
		public static bool operator !=(Color x, Color y) => !(x == y);

		public override bool Equals(object other) => other is Color c && this == c;
		public override int GetHashCode() => (r, g, b, a).GetHashCode();
	}

	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;

		public static int CeilToInt(float f) => (int)Math.Ceiling(f);

		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);

		/// <summary>
		/// NextDouble stays below 1, so max itself never comes back here, though Unity's float
		/// Range and value may return it.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

		public static float value => (float)random.NextDouble();
	}

	public static class Time
	{
		public static float time { get; internal set; }

		public static float deltaTime => Engine.FrameTime;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Input
	{
		// Set by the host when the mouse moves.
		public static Vector3 mousePosition { get; set; }
	}

	public sealed class RangeAttribute : Attribute
	{
		/// <summary>
		/// The bounds are dropped here; Unity's attribute keeps them as min and max fields.
		/// </summary>
		public RangeAttribute(float min, float max)
		{
		}
	}
}
