// Stand-in for UnityEngine.Collider2D: a shape as placed, answering the physics queries.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger, usedByEffector, usedByComposite;
		public Vector2 offset;

		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

		/// <summary>The shape as world boxes; circles and polygons refine the tests below.</summary>
		internal virtual IEnumerable<Bounds> boxes() { yield break; }

		internal Vector3 center { get { return transform.TransformPoint(offset); } }

		/// <summary>A box of this size around the collider's centre, scaled with its object.</summary>
		internal Bounds sized(Vector2 size) { return new Bounds(center, Vector3.Scale(size, SpriteRenderer.abs(transform.lossyScale))); }

		public Bounds bounds
		{
			get
			{
				Bounds[] all = boxes().ToArray();
				if (all.Length == 0) return new Bounds(center, Vector3.zero);
				Bounds b = all[0];
				foreach (Bounds x in all) b.Encapsulate(x);
				return b;
			}
		}

		public virtual bool OverlapPoint(Vector2 point) { return boxes().Any(b => b.Contains(point)); }

		internal virtual bool overlapsCircle(Vector2 c, float r)
		{
			foreach (Bounds b in boxes())
			{
				float dx = c.x - Mathf.Clamp(c.x, b.min.x, b.max.x), dy = c.y - Mathf.Clamp(c.y, b.min.y, b.max.y);
				if (dx * dx + dy * dy <= r * r) return true;
			}
			return false;
		}

		internal virtual bool overlapsBox(Bounds box)
		{
			return boxes().Any(b => b.min.x <= box.max.x && b.max.x >= box.min.x && b.min.y <= box.max.y && b.max.y >= box.min.y);
		}

		/// <summary>Distance along the ray to the first box hit, or -1.</summary>
		internal virtual float raycast(Vector2 o, Vector2 d, float length)
		{
			float best = -1;
			foreach (Bounds b in boxes())
			{
				float near = 0, far = length;
				if (!slab(o.x, d.x, b.min.x, b.max.x, ref near, ref far) || !slab(o.y, d.y, b.min.y, b.max.y, ref near, ref far)) continue;
				if (best < 0 || near < best) best = near;
			}
			return best;
		}

		static bool slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (Mathf.Abs(d) < 1e-6f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
			near = Mathf.Max(near, t1);
			far = Mathf.Min(far, t2);
			return near <= far;
		}
	}
}
