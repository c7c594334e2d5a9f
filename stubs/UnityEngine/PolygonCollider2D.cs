// Stand-in for UnityEngine.PolygonCollider2D: its box is the points' bounds; points are tested exactly.
using System.Collections.Generic;

namespace UnityEngine
{
	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];

		/// <summary>
		/// Tests other than OverlapPoint see only this box, while Unity's physics uses the
		/// polygon's exact shape.
		/// </summary>
		internal override IEnumerable<Bounds> boxes()
		{
			if (points.Length == 0) yield break;
			var b = new Bounds(transform.TransformPoint(points[0] + offset), Vector3.zero);
			foreach (Vector2 p in points) b.Encapsulate(transform.TransformPoint(p + offset));
			yield return b;
		}

		public override bool OverlapPoint(Vector2 point)
		{
			bool inside = false;
			for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
			{
				Vector2 a = transform.TransformPoint(points[i] + offset), b = transform.TransformPoint(points[j] + offset);
				if ((a.y > point.y) != (b.y > point.y) && point.x < (b.x - a.x) * (point.y - a.y) / (b.y - a.y) + a.x)
					inside = !inside;
			}
			return inside;
		}
	}
}
