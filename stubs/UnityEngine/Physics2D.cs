// Stand-in for UnityEngine.Physics2D: no simulation; queries are answered from the colliders' shapes
// as placed, honouring layer masks, ignored pairs and queriesHitTriggers.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics2D
	{
		public static bool queriesHitTriggers = true;
		static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

		internal static void reset() { ignored.Clear(); queriesHitTriggers = true; }

		public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
		{
			if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
			else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
		}

		public static bool GetIgnoreCollision(Collider2D a, Collider2D b) { return ignored.Contains((a, b)); }

		static IEnumerable<Collider2D> candidates(int layerMask)
		{
			return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled
				&& (layerMask & (1 << c.gameObject.layer)) != 0
				&& (queriesHitTriggers || !c.isTrigger)
				&& !(c.usedByComposite && c.GetComponent<CompositeCollider2D>() != null));
		}

		/// <summary>
		/// The default mask of -1 includes the Ignore Raycast layer, which Unity's default query
		/// mask leaves out.
		/// </summary>
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = -1)
		{
			return candidates(layerMask).FirstOrDefault(c => c.overlapsCircle(point, radius));
		}

		public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask = -1)
		{
			// The angle is ignored and the box stays axis-aligned, while Unity rotates it.
			var box = new Bounds(point, size);
			return candidates(layerMask).FirstOrDefault(c => c.overlapsBox(box));
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask = -1)
		{
			direction = direction.normalized;
			var hit = new RaycastHit2D();
			foreach (Collider2D c in candidates(layerMask))
			{
				float d = c.raycast(origin, direction, distance);
				if (d >= 0 && (hit.collider == null || d < hit.distance))
					hit = new RaycastHit2D { collider = c, distance = d, point = origin + direction * d };
			}
			return hit;
		}
	}
}
