// Stand-in for UnityEngine.CompositeCollider2D: the union of the colliders on its object that it uses.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class CompositeCollider2D : Collider2D
	{
		internal override IEnumerable<Bounds> boxes()
		{
			return GetComponents<Collider2D>().Where(c => c.usedByComposite && c != this).SelectMany(c => c.boxes());
		}
	}
}
