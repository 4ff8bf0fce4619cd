// Stand-in for the Unity engine's maths types (the engine is not rebuilt), with only the members that
// the game's scripts and the rest of the stand-in call.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }

		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }

		/// <summary>
		/// Only an exact zero length gives zero here, unlike Unity, which also gives zero for
		/// lengths up to 1e-5.
		/// </summary>
		public Vector3 normalized { get { return magnitude > 0 ? this / magnitude : zero; } }

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	// Only what TRS with no turn makes: a move and a scale.
	public struct Matrix4x4
	{
		Vector3 move, scale;

		/// <summary>
		/// q is ignored here, unlike Unity, whose TRS also turns by the rotation.
		/// </summary>
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Matrix4x4 m = new Matrix4x4();
			m.move = pos;
			m.scale = s;
			return m;
		}

		// Screen point (y down) back to the layout that GUI rects are given in.
		internal Vector2 unmap(Vector2 p)
		{
			return new Vector2((p.x - move.x) / scale.x, (p.y - move.y) / scale.y);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0:0.##} {1:0.##} {2:0.##} {3:0.##}", x, y, width, height);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);

		public static float Sin(float f) { return (float)Math.Sin(f); }

		public static float Cos(float f) { return (float)Math.Cos(f); }

		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }

		public static int Max(params int[] values)
		{
			// An empty list throws here, unlike Unity, which returns 0.
			int m = values[0];
			foreach (int v in values) m = Math.Max(m, v);
			return m;
		}

		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }

		// t is kept in 0..1.
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
	}
}
