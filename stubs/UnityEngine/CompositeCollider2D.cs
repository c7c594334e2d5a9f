// Stand-in for UnityEngine.CompositeCollider2D: the union of the colliders that it uses, those on
// the same rigid body.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class CompositeCollider2D : Collider2D
	{
		internal override IEnumerable<Bounds> boxes()
		{
			Rigidbody2D body = attachedRigidbody;
			return GetComponentsInChildren<Collider2D>(true)
				.Where(c => c.usedByComposite && c != this && c.enabled && c.attachedRigidbody == body)
				.SelectMany(c => c.boxes());
		}
	}
}
