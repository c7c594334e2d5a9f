// Stand-in for UnityEngine.CapsuleCollider2D: tested as its bounding box.
using System.Collections.Generic;

namespace UnityEngine
{
	public class CapsuleCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal override IEnumerable<Bounds> boxes() { yield return sized(size); }
	}
}
