// Stand-in for UnityEngine.Tilemaps.TilemapCollider2D: its shape is the tilemap's filled cells.
using System.Collections.Generic;

namespace UnityEngine.Tilemaps
{
	public class TilemapCollider2D : Collider2D
	{
		internal override IEnumerable<Bounds> boxes()
		{
			Tilemap map = GetComponent<Tilemap>();
			return map == null ? new Bounds[0] : map.cellBoxes();
		}
	}
}
