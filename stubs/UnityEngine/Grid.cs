// Stand-in for UnityEngine.Grid: the cell size of the tilemaps under it.
namespace UnityEngine
{
	public class Grid : Behaviour
	{
		public Vector3 cellSize = new Vector3(1, 1, 0);
	}
}
