// Stand-in for the Unity engine: Vector2, Vector3, Quaternion, Color, Rect and Random. Unity's
// rotations follow the usual quaternion formulas, so System.Numerics carries the math.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public Vector3(float x, float y) : this(x, y, 0f) { }

		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }

		internal N.Vector3 Num { get { return new N.Vector3(x, y, z); } }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public float magnitude { get { return Num.Length(); } }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		// Approximate, as in Unity.
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).Num.LengthSquared() < 9.99999944E-11f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object other) { return other is Vector3 v && this == v; }
		public override int GetHashCode() { return Num.GetHashCode(); }
		public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		internal Quaternion(N.Quaternion q) : this(q.X, q.Y, q.Z, q.W) { }

		internal N.Quaternion Num { get { return new N.Quaternion(x, y, z, w); } }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.Num * b.Num); }

		public static Vector3 operator *(Quaternion q, Vector3 v) { return new Vector3(N.Vector3.Transform(v.Num, q.Num)); }

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(N.Quaternion.Inverse(q.Num)); }

		static N.Quaternion Axis(float degrees, N.Vector3 axis) { return N.Quaternion.CreateFromAxisAngle(axis, degrees * MathF.PI / 180f); }

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion(Axis(euler.y, N.Vector3.UnitY) * Axis(euler.x, N.Vector3.UnitX) * Axis(euler.z, N.Vector3.UnitZ));
		}

		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2f * (y * z - w * x);
				float ex = MathF.Asin(Math.Clamp(-m12, -1f, 1f)), ey, ez = 0f;
				if (MathF.Abs(m12) < 0.99999f)
				{
					ey = MathF.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
					ez = MathF.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
				}
				else
					ey = MathF.Atan2(2f * (w * y - x * z), 1f - 2f * (y * y + z * z));
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}

		static float Degrees(float radians)
		{
			float d = radians * 180f / MathF.PI % 360f;
			return d < 0f ? d + 360f : d;
		}

		/// <summary>
		/// A zero forward normalizes to NaN here, so the result is NaN; Unity instead logs that the
		/// viewing vector is zero and returns the identity.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			N.Vector3 z = N.Vector3.Normalize(forward.Num);
			N.Vector3 x = N.Vector3.Cross(N.Vector3.UnitY, z);
			x = x.LengthSquared() < 1e-12f ? N.Vector3.UnitX : N.Vector3.Normalize(x);
			N.Vector3 y = N.Vector3.Cross(z, x);
			N.Matrix4x4 m = new N.Matrix4x4(x.X, x.Y, x.Z, 0f, y.X, y.Y, y.Z, 0f, z.X, z.Y, z.Z, 0f, 0f, 0f, 0f, 1f);
			return new Quaternion(N.Quaternion.CreateFromRotationMatrix(m));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion(N.Quaternion.Slerp(a.Num, b.Num, Math.Clamp(t, 0f, 1f)));
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		/// <summary>
		/// System.Random makes the numbers, so a given seed yields a different sequence from the
		/// one Unity gives for the same seed.
		/// </summary>
		public static void InitState(int seed) { random = new System.Random(seed); }

		// The upper bound is excluded, as in Unity's int overload.
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	}
}
