// Stand-in for the Unity engine's math and value types (Vector2, Vector3, Mathf, Rect, ...).
// This is not Unity's code: it was written from the calls the game's scripts in src/ make,
// following Unity's documented behaviour, and holds only what those scripts (and the stubs) use.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float this[int index]
		{
			get
			{
				switch (index)
				{
					case 0: return x;
					case 1: return y;
					case 2: return z;
					default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
				}
			}
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 down => new Vector3(0f, -1f, 0f);
		public static Vector3 left => new Vector3(-1f, 0f, 0f);
		public static Vector3 right => new Vector3(1f, 0f, 0f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public static Vector3 back => new Vector3(0f, 0f, -1f);

		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public Vector3 normalized
		{
			get
			{
				Vector3 v = this;
				v.Normalize();
				return v;
			}
		}

		// Vectors shorter than 1e-5 become zero, as in Unity.
		public void Normalize()
		{
			float mag = magnitude;
			this = mag > 1E-05f ? this / mag : zero;
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		// t is clamped to 0..1.
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = t < 0f ? 0f : (t > 1f ? 1f : t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
		public static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		// Approximate, like Unity: equal when the squared length of the difference is below 1e-10.
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

		public override bool Equals(object other) => other is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
		public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
		public override string ToString() => "(" + F1(x) + ", " + F1(y) + ", " + F1(z) + ")";

		// One decimal, invariant culture; "-0.0" is printed as "0.0" like Unity's Mono runtime did.
		internal static string F1(float v)
		{
			string s = v.ToString("F1", CultureInfo.InvariantCulture);
			return s == "-0.0" ? "0.0" : s;
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public float sqrMagnitude => x * x + y * y;

		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);

		// Drops z.
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		public override bool Equals(object other) => other is Vector2 v && x.Equals(v.x) && y.Equals(v.y);
		public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2);
		public override string ToString() => "(" + Vector3.F1(x) + ", " + Vector3.F1(y) + ")";
	}

	// Unit quaternion; rotations follow Unity's left-handed convention (positive angles turn
	// clockwise when looking along the axis), and Euler angles are degrees applied Z, then X, then Y.
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float mag = axis.magnitude;
			if (mag < 1E-06f)
				return identity;
			double half = angle * Math.PI / 360.0;
			float s = (float)Math.Sin(half) / mag;
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return AngleAxis(euler.y, Vector3.up) * AngleAxis(euler.x, Vector3.right) * AngleAxis(euler.z, Vector3.forward);
		}

		// The conjugate, which is the inverse of a unit quaternion.
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		// Angles in 0..360 with x kept in -90..90 (stored as 270..360 / 0..90) so Euler(eulerAngles)
		// gives back the same rotation; at x = +-90 the z angle is folded into y.
		public Vector3 eulerAngles
		{
			get
			{
				double qx = x, qy = y, qz = z, qw = w;
				double r10 = 2.0 * (qx * qy + qw * qz);
				double r11 = 1.0 - 2.0 * (qx * qx + qz * qz);
				double cx = Math.Sqrt(r10 * r10 + r11 * r11);
				double ex = Math.Atan2(-2.0 * (qy * qz - qw * qx), cx);
				double ey, ez;
				if (cx > 1E-06)
				{
					// z is solved from the first row given x and y, which stays accurate near x = +-90.
					ey = Math.Atan2(2.0 * (qx * qz + qw * qy), 1.0 - 2.0 * (qx * qx + qy * qy));
					double sy = Math.Sin(ey), cy = Math.Cos(ey), sx = Math.Sin(ex);
					double r00 = 1.0 - 2.0 * (qy * qy + qz * qz);
					double r01 = 2.0 * (qx * qy - qw * qz);
					ez = Math.Atan2(sy * sx * r00 - cy * r01, cy * r00 + sy * sx * r01);
				}
				else
				{
					ey = Math.Atan2(-2.0 * (qx * qz - qw * qy), 1.0 - 2.0 * (qy * qy + qz * qz));
					ez = 0.0;
				}
				return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
			}
		}

		static float Wrap(double radians)
		{
			float deg = (float)(radians * 180.0 / Math.PI) % 360f;
			if (deg < 0f)
				deg += 360f;
			return deg >= 360f ? deg - 360f : deg;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		// Rotates v: v + 2w(q x v) + 2 q x (q x v).
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			float tx = 2f * (q.y * v.z - q.z * v.y);
			float ty = 2f * (q.z * v.x - q.x * v.z);
			float tz = 2f * (q.x * v.y - q.y * v.x);
			return new Vector3(
				v.x + q.w * tx + (q.y * tz - q.z * ty),
				v.y + q.w * ty + (q.z * tx - q.x * tz),
				v.z + q.w * tz + (q.x * ty - q.y * tx));
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1f, 1f, 1f, 1f);
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		// Min edges inclusive, max edges exclusive.
		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		// Exact comparison, as in Unity.
		public static bool operator ==(Rect a, Rect b) => a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
		public static bool operator !=(Rect a, Rect b) => !(a == b);

		public override bool Equals(object other) => other is Rect r && x.Equals(r.x) && y.Equals(r.y) && width.Equals(r.width) && height.Equals(r.height);
		public override int GetHashCode() => x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1);
	}

	public struct Ray
	{
		Vector3 m_Origin;
		Vector3 m_Direction;

		// The direction is stored normalized.
		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			direction.Normalize();
			m_Direction = direction;
		}

		public Vector3 origin
		{
			get { return m_Origin; }
			set { m_Origin = value; }
		}

		public Vector3 direction
		{
			get { return m_Direction; }
			set { value.Normalize(); m_Direction = value; }
		}

		public Vector3 GetPoint(float distance)
		{
			return m_Origin + m_Direction * distance;
		}
	}

	public struct Bounds
	{
		Vector3 m_Center;
		Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 center
		{
			get { return m_Center; }
			set { m_Center = value; }
		}

		public Vector3 extents
		{
			get { return m_Extents; }
			set { m_Extents = value; }
		}

		public Vector3 size
		{
			get { return m_Extents * 2f; }
			set { m_Extents = value * 0.5f; }
		}

		public Vector3 min => m_Center - m_Extents;
		public Vector3 max => m_Center + m_Extents;

		// Grows the box to include point.
		public void Encapsulate(Vector3 point)
		{
			Vector3 lo = Vector3.Min(min, point);
			Vector3 hi = Vector3.Max(max, point);
			m_Center = (lo + hi) * 0.5f;
			m_Extents = (hi - lo) * 0.5f;
		}

		// Slab test. distance is how far along the ray the box is entered: 0 when the origin is
		// inside. False (distance 0) when the ray misses or the box lies wholly behind the origin.
		public bool IntersectRay(Ray ray, out float distance)
		{
			Vector3 o = ray.origin;
			Vector3 d = ray.direction;
			Vector3 lo = min;
			Vector3 hi = max;
			float tNear = float.NegativeInfinity;
			float tFar = float.PositiveInfinity;
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1E-08f)
				{
					// Parallel to this slab: a miss unless the origin lies between its planes.
					if (o[i] < lo[i] || o[i] > hi[i])
						return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i];
				float t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2)
				{
					float t = t1;
					t1 = t2;
					t2 = t;
				}
				if (t1 > tNear)
					tNear = t1;
				if (t2 < tFar)
					tFar = t2;
				if (tNear > tFar || tFar < 0f)
					return false;
			}
			distance = tNear > 0f ? tNear : 0f;
			return true;
		}
	}

	public struct Matrix4x4
	{
		public float m00, m01, m02, m03;
		public float m10, m11, m12, m13;
		public float m20, m21, m22, m23;
		public float m30, m31, m32, m33;

		public static Matrix4x4 zero => new Matrix4x4();

		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 m = new Matrix4x4();
				m.m00 = 1f;
				m.m11 = 1f;
				m.m22 = 1f;
				m.m33 = 1f;
				return m;
			}
		}

		// Transforms a point by the upper 3x4 part (rotation/scale plus translation), no projection.
		public Vector3 MultiplyPoint3x4(Vector3 v)
		{
			return new Vector3(
				m00 * v.x + m01 * v.y + m02 * v.z + m03,
				m10 * v.x + m11 * v.y + m12 * v.z + m13,
				m20 * v.x + m21 * v.y + m22 * v.z + m23);
		}

		// Gauss-Jordan elimination with partial pivoting; a singular matrix gives Matrix4x4.zero.
		public Matrix4x4 inverse
		{
			get
			{
				double[,] a = ToArray();
				double[,] inv = identity.ToArray();
				for (int col = 0; col < 4; col++)
				{
					int pivot = col;
					for (int r = col + 1; r < 4; r++)
					{
						if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col]))
							pivot = r;
					}
					if (a[pivot, col] == 0.0)
						return zero;
					for (int c = 0; c < 4; c++)
					{
						double t = a[col, c]; a[col, c] = a[pivot, c]; a[pivot, c] = t;
						t = inv[col, c]; inv[col, c] = inv[pivot, c]; inv[pivot, c] = t;
					}
					double p = a[col, col];
					for (int c = 0; c < 4; c++)
					{
						a[col, c] /= p;
						inv[col, c] /= p;
					}
					for (int r = 0; r < 4; r++)
					{
						if (r == col || a[r, col] == 0.0)
							continue;
						double f = a[r, col];
						for (int c = 0; c < 4; c++)
						{
							a[r, c] -= f * a[col, c];
							inv[r, c] -= f * inv[col, c];
						}
					}
				}
				return FromArray(inv);
			}
		}

		// Approximate, column by column, as Unity compares matrices through Vector4 equality.
		public static bool operator ==(Matrix4x4 a, Matrix4x4 b)
		{
			double[,] p = a.ToArray();
			double[,] q = b.ToArray();
			for (int c = 0; c < 4; c++)
			{
				double sqr = 0.0;
				for (int r = 0; r < 4; r++)
				{
					float d = (float)p[r, c] - (float)q[r, c];
					sqr += d * d;
				}
				if (!((float)sqr < 9.99999944E-11f))
					return false;
			}
			return true;
		}

		public static bool operator !=(Matrix4x4 a, Matrix4x4 b) => !(a == b);

		public override bool Equals(object other) => other is Matrix4x4 m && this == m;
		public override int GetHashCode() => m00.GetHashCode() ^ m11.GetHashCode() ^ m22.GetHashCode() ^ m33.GetHashCode() ^ m03.GetHashCode() ^ m13.GetHashCode() ^ m23.GetHashCode();

		double[,] ToArray()
		{
			return new double[,]
			{
				{ m00, m01, m02, m03 },
				{ m10, m11, m12, m13 },
				{ m20, m21, m22, m23 },
				{ m30, m31, m32, m33 },
			};
		}

		static Matrix4x4 FromArray(double[,] a)
		{
			Matrix4x4 m;
			m.m00 = (float)a[0, 0]; m.m01 = (float)a[0, 1]; m.m02 = (float)a[0, 2]; m.m03 = (float)a[0, 3];
			m.m10 = (float)a[1, 0]; m.m11 = (float)a[1, 1]; m.m12 = (float)a[1, 2]; m.m13 = (float)a[1, 3];
			m.m20 = (float)a[2, 0]; m.m21 = (float)a[2, 1]; m.m22 = (float)a[2, 2]; m.m23 = (float)a[2, 3];
			m.m30 = (float)a[3, 0]; m.m31 = (float)a[3, 1]; m.m32 = (float)a[3, 2]; m.m33 = (float)a[3, 3];
			return m;
		}
	}

	public static class Mathf
	{
		public const float PI = 3.14159274f;

		public static float Abs(float f) => Math.Abs(f);
		public static float Max(float a, float b) => a > b ? a : b;
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Clamp01(float f) => f < 0f ? 0f : f > 1f ? 1f : f;

		public static float DeltaAngle(float current, float target)
		{
			float d = (target - current) % 360f;
			if (d > 180f)
				d -= 360f;
			else if (d < -180f)
				d += 360f;
			return d;
		}

		// Halves round to the even neighbour (1.5 -> 2, 2.5 -> 2), as Unity documents.
		public static float Round(float f) => (float)Math.Round(f);

		// Critically damped spring toward target (Game Programming Gems 4, 1.10), which is what
		// Unity documents: speed capped at maxSpeed, never overshooting target.
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			smoothTime = Math.Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float maxChange = maxSpeed * smoothTime;
			float change = current - target;
			if (change < -maxChange)
				change = -maxChange;
			else if (change > maxChange)
				change = maxChange;
			float goal = current - change;
			float temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * decay;
			float result = goal + (change + temp) * decay;
			// Stop exactly at the target if this step would pass it.
			if ((target - current > 0f) == (result > target))
			{
				result = target;
				currentVelocity = 0f;
			}
			return result;
		}
	}

	public static class Random
	{
		static readonly System.Random s_Rng = new System.Random();

		// min inclusive, max exclusive; min when they are equal; (max, min] when min > max.
		public static int Range(int min, int max)
		{
			if (min < max)
				return (int)(min + s_Rng.NextInt64((long)max - min));
			if (min > max)
				return (int)(min - s_Rng.NextInt64((long)min - max));
			return min;
		}

		// Both ends inclusive.
		public static float Range(float min, float max)
		{
			float t = s_Rng.Next(0, 16777217) / 16777216f;
			return min + (max - min) * t;
		}
	}
}
