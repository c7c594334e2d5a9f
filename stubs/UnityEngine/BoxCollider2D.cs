// Stand-in for UnityEngine.BoxCollider2D: an unrotated box.
using System.Collections.Generic;

namespace UnityEngine
{
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal override IEnumerable<Bounds> boxes() { yield return sized(size); }
	}
}
