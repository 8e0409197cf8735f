// Stand-in for Unity's math types (Vector2, Vector3, Quaternion, Matrix4x4, Mathf, Rect): only the
// members the game's scripts call. Rotations hand on to System.Numerics, whose yaw-pitch-roll order
// (Z, then X, then Y) is Unity's Euler order.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }

		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }

		public static float Distance (Vector2 a, Vector2 b) { return (a - b).magnitude; }

		/// <summary>
		/// Prints up to two decimals and drops trailing zeros; Unity prints a fixed number of
		/// decimals.
		/// </summary>
		public override string ToString () { return string.Format ("({0:0.##}, {1:0.##})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		/// <summary>
		/// Only an exact zero length gives zero here; Unity also returns zero for lengths below a
		/// small epsilon.
		/// </summary>
		public Vector3 normalized { get { return magnitude > 0 ? this / magnitude : zero; } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }

		internal Num.Vector3 N { get { return new Num.Vector3 (x, y, z); } }
		internal static Vector3 U (Num.Vector3 v) { return new Vector3 (v.X, v.Y, v.Z); }

		public override string ToString () { return string.Format ("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		internal Num.Quaternion N { get { return new Num.Quaternion (x, y, z, w); } }
		static Quaternion U (Num.Quaternion q) { return new Quaternion (q.X, q.Y, q.Z, q.W); }

		public static Quaternion Euler (float x, float y, float z)
		{
			return U (Num.Quaternion.CreateFromYawPitchRoll (y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		}

		public static Quaternion Euler (Vector3 euler) { return Euler (euler.x, euler.y, euler.z); }

		// Undoes Euler: the rotation is yaw * pitch * roll, read back from its matrix; each angle in [0, 360).
		public Vector3 eulerAngles {
			get {
				float sinPitch = Mathf.Clamp (2 * (w * x - y * z), -1, 1);
				float pitch = Mathf.Asin (sinPitch), yaw, roll = 0;
				if (Math.Abs (sinPitch) < 0.99999f) {
					yaw = Mathf.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					roll = Mathf.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				} else {
					yaw = Mathf.Atan2 (2 * (w * y - x * z), 1 - 2 * (y * y + z * z));
				}
				return new Vector3 (Degrees (pitch), Degrees (yaw), Degrees (roll));
			}
		}

		static float Degrees (float radians)
		{
			// Rounding to four decimal places is this stub's; Unity returns the unrounded angle.
			float d = (float)Math.Round (radians * Mathf.Rad2Deg, 4) % 360;
			return d < 0 ? d + 360 : d;
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) { return U (a.N * b.N); }
		public static Vector3 operator * (Quaternion q, Vector3 v) { return Vector3.U (Num.Vector3.Transform (v.N, q.N)); }

		public static Quaternion Inverse (Quaternion q) { return U (Num.Quaternion.Inverse (q.N)); }

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) { return U (Num.Quaternion.Slerp (a.N, b.N, Mathf.Clamp (t, 0, 1))); }

		public static Quaternion FromToRotation (Vector3 fromDirection, Vector3 toDirection)
		{
			Num.Vector3 from = Num.Vector3.Normalize (fromDirection.N), to = Num.Vector3.Normalize (toDirection.N);
			Num.Vector3 axis = Num.Vector3.Cross (from, to);
			float dot = Mathf.Clamp (Num.Vector3.Dot (from, to), -1, 1);
			if (axis.Length () < 1e-6f)
				axis = dot > 0 ? Num.Vector3.UnitY : Num.Vector3.Normalize (Num.Vector3.Cross (from, Math.Abs (from.X) < 0.9f ? Num.Vector3.UnitX : Num.Vector3.UnitY));
			return U (Num.Quaternion.CreateFromAxisAngle (Num.Vector3.Normalize (axis), (float)Math.Acos (dot)));
		}
	}

	public struct Matrix4x4
	{
		Num.Matrix4x4 m;

		public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s)
		{
			return new Matrix4x4 { m = Num.Matrix4x4.CreateScale (s.N) * Num.Matrix4x4.CreateFromQuaternion (q.N) * Num.Matrix4x4.CreateTranslation (pos.N) };
		}

		public Matrix4x4 inverse {
			get {
				Num.Matrix4x4.Invert (m, out Num.Matrix4x4 result);
				return new Matrix4x4 { m = result };
			}
		}

		public Vector3 MultiplyVector (Vector3 vector)
		{
			return Vector3.U (Num.Vector3.TransformNormal (vector.N, m));
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);

		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp (t, 0, 1); }
		public static float Sign (float f) { return f >= 0 ? 1 : -1; }
		public static float Asin (float f) { return (float)Math.Asin (f); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
	}
}
