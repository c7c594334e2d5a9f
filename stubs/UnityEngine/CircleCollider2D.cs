// Stand-in for UnityEngine.CircleCollider2D.
using System.Collections.Generic;

namespace UnityEngine
{
	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		float worldRadius { get { Vector3 s = SpriteRenderer.abs(transform.lossyScale); return radius * Mathf.Max(s.x, s.y); } }

		/// <summary>
		/// Box overlap tests use this square, while Unity tests the true circle.
		/// </summary>
		internal override IEnumerable<Bounds> boxes() { yield return new Bounds(center, Vector3.one * worldRadius * 2); }

		public override bool OverlapPoint(Vector2 point) { return ((Vector2)center - point).magnitude <= worldRadius; }
		internal override bool overlapsCircle(Vector2 c, float r) { return ((Vector2)center - c).magnitude <= worldRadius + r; }

		internal override float raycast(Vector2 o, Vector2 d, float length)
		{
			Vector2 m = o - (Vector2)center;
			float b = m.x * d.x + m.y * d.y, c = m.x * m.x + m.y * m.y - worldRadius * worldRadius;
			if (c <= 0) return 0;
			float disc = b * b - c;
			if (b > 0 || disc < 0) return -1;
			float t = -b - Mathf.Sqrt(disc);
			return t <= length ? t : -1;
		}
	}
}
