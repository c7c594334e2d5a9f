// Stand-in for UnityEngine.Tilemaps.Tilemap: keeps each tile at its cell; cells are sized by the
// Grid above it.
using System.Collections.Generic;

namespace UnityEngine.Tilemaps
{
	public class Tilemap : Behaviour
	{
		public Color color = Color.white;
		internal readonly Dictionary<(int, int), TileBase> cells = new Dictionary<(int, int), TileBase>();

		public Vector3 cellSize
		{
			get { Grid grid = GetComponentInParent<Grid>(); return grid == null ? new Vector3(1, 1, 0) : grid.cellSize; }
		}

		public void SetTile(Vector3Int position, TileBase tile)
		{
			if (tile == null) cells.Remove((position.x, position.y));
			else cells[(position.x, position.y)] = tile;
		}

		public int GetUsedTilesCount() { return cells.Count; }

		public TileBase GetTile(Vector3Int position) { return cells.TryGetValue((position.x, position.y), out TileBase t) ? t : null; }

		/// <summary>The world box of each filled cell.</summary>
		internal IEnumerable<Bounds> cellBoxes()
		{
			Vector3 s = cellSize;
			foreach (var cell in cells.Keys)
				yield return new Bounds(transform.position + new Vector3((cell.Item1 + 0.5f) * s.x, (cell.Item2 + 0.5f) * s.y), new Vector3(s.x, s.y));
		}
	}
}
