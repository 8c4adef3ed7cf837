// Plain stand-in for the Unity engine (not Unity): vectors, rotation and colour.
namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y) : this (x, y, 0) { }
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
	}

	/// <summary>Rotation is not simulated; only identity is used.</summary>
	public struct Quaternion {
		public static readonly Quaternion identity;
	}

	/// <summary>
	/// Equality here is exact, field by field, unlike Unity, whose Color comparison allows a tiny
	/// tolerance.
	/// </summary>
	public record struct Color (float r, float g, float b, float a) {
		public static Color white => new Color (1, 1, 1, 1);
		public static Color gray => new Color (0.5f, 0.5f, 0.5f, 1);
	}
}
