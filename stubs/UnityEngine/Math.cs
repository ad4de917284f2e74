// Stand-in for the engine's math types (Vector2, Vector3, Quaternion, Mathf, Color, Random) with the
// engine's formulas: Euler angles apply Z, then X, then Y, and read back in 0..360.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 Normalize(Vector3 v)
		{
			float f = v.magnitude;
			return f > 1e-5f ? v / f : zero;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return a + (b - a) * t;
		}

		/// <summary>Spherical on the direction, linear on the length.</summary>
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			float fLenA = a.magnitude, fLenB = b.magnitude;
			if (fLenA < 1e-5f || fLenB < 1e-5f) return Lerp(a, b, t);
			Vector3 vA = a / fLenA, vB = b / fLenB;
			float fAngle = (float)Math.Acos(Math.Clamp(Dot(vA, vB), -1f, 1f));
			float fSin = (float)Math.Sin(fAngle);
			if (fSin < 1e-4f) return Lerp(a, b, t);
			Vector3 vDir = (vA * (float)Math.Sin((1 - t) * fAngle) + vB * (float)Math.Sin(t * fAngle)) / fSin;
			return vDir * (fLenA + (fLenB - fLenA) * t);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = Vector3.Normalize(axis);
			double fHalf = angle * Mathf.Deg2Rad / 2;
			float s = (float)Math.Sin(fHalf);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(fHalf));
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			Vector3 a = Vector3.Normalize(from), b = Vector3.Normalize(to);
			Vector3 axis = Vector3.Cross(a, b);
			float fDot = Math.Clamp(Vector3.Dot(a, b), -1f, 1f);
			if (axis.magnitude < 1e-6f)
			{
				if (fDot > 0) return identity;
				axis = Math.Abs(a.x) < 0.9f ? Vector3.Cross(a, Vector3.right) : Vector3.Cross(a, Vector3.up);
			}
			return AngleAxis((float)Math.Acos(fDot) * Mathf.Rad2Deg, axis);
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2 * (y * z - w * x);
				float fX, fY, fZ;
				if (Math.Abs(m12) < 0.99999f)
				{
					fX = (float)Math.Asin(-m12);
					fY = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					fZ = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				}
				else
				{
					fX = m12 < 0 ? Mathf.PI / 2 : -Mathf.PI / 2;
					fY = (float)Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
					fZ = 0;
				}
				return new Vector3(Wrap(fX * Mathf.Rad2Deg), Wrap(fY * Mathf.Rad2Deg), Wrap(fZ * Mathf.Rad2Deg));
			}
		}

		static float Wrap(float f)
		{
			f %= 360f;
			if (f < 0) f += 360f;
			return f >= 359.9995f ? 0f : f;
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static int Abs(int i) { return Math.Abs(i); }
		public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

		public static float PingPong(float t, float length)
		{
			float f = t % (length * 2);
			if (f < 0) f += length * 2;
			return length - Math.Abs(f - length);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	/// <summary>
	/// The float Range never returns max, since NextDouble stays below 1. Unity's float Range can
	/// return max.
	/// </summary>
	public static class Random
	{
		static readonly System.Random mRandom = new System.Random();

		/// <summary>max is exclusive.</summary>
		public static int Range(int min, int max) { return max <= min ? min : mRandom.Next(min, max); }

		/// <summary>max is inclusive.</summary>
		public static float Range(float min, float max) { return min + (float)(mRandom.NextDouble() * (max - min)); }
	}
}
