// Stand-in for the Unity engine: Vector3 and Quaternion, handing the math on to System.Numerics.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		/// <summary>
		/// A zero vector gives NaN here, while Unity returns the zero vector for very short ones.
		/// </summary>
		public Vector3 normalized { get { return N.Vector3.Normalize(this); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return N.Vector3.Lerp(a, b, Math.Clamp(t, 0f, 1f)); }

		public static implicit operator N.Vector3(Vector3 v) { return new N.Vector3(v.x, v.y, v.z); }
		public static implicit operator Vector3(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity { get { return N.Quaternion.Identity; } }

		/// <summary>
		/// The rotation that turns +Z to forward, with Y up.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			// Up is fixed to world Y, while Unity's LookRotation also takes an optional upwards
			// vector, and a zero forward yields NaN here rather than identity.
			return N.Quaternion.CreateFromRotationMatrix(N.Matrix4x4.CreateWorld(N.Vector3.Zero, -forward, Vector3.up));
		}

		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			N.Vector3 from = N.Vector3.Normalize(fromDirection), to = N.Vector3.Normalize(toDirection);
			N.Vector3 axis = N.Vector3.Cross(from, to);
			if(axis.LengthSquared() < 1e-12f)
				axis = N.Vector3.Cross(from, Math.Abs(from.X) < 0.9f ? N.Vector3.UnitX : N.Vector3.UnitY);
			return N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), (float)Math.Acos(Math.Clamp(N.Vector3.Dot(from, to), -1f, 1f)));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) { return N.Quaternion.Slerp(a, b, Math.Clamp(t, 0f, 1f)); }
		public static Vector3 operator *(Quaternion q, Vector3 v) { return N.Vector3.Transform(v, q); }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }

		public static implicit operator N.Quaternion(Quaternion q) { return new N.Quaternion(q.x, q.y, q.z, q.w); }
		public static implicit operator Quaternion(N.Quaternion q) { return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W }; }
	}
}
