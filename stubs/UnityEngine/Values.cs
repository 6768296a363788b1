// Stand-in for the Unity engine (no registry serves it): the value types the scripts use, with
// Unity's names, colours and text forms.
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator *(Vector2 a, float d)
		{
			return new Vector2(a.x * d, a.y * d);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F3}, {1:F3})", x, y);
		}
	}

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

		/// <summary>
		/// Moves from a toward b by t, clamped to 0..1.
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = t < 0f ? 0f : (t > 1f ? 1f : t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F3}, {1:F3}, {2:F3})", x, y, z);
		}
	}

	/// <summary>
	/// This stub defines no == operator, unlike Unity's Color; comparisons here use the default
	/// field-by-field struct equality, as Array.IndexOf and Assert.Equal do.
	/// </summary>
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color(1f, 0f, 0f); } }
		public static Color green { get { return new Color(0f, 1f, 0f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.92f, 0.016f); } }
		public static Color magenta { get { return new Color(1f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f); } }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}
}
