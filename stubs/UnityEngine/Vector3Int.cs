// Stand-in for UnityEngine.Vector3Int: a tilemap cell.
namespace UnityEngine
{
	public struct Vector3Int
	{
		public int x, y, z;

		public Vector3Int(int x, int y, int z) { this.x = x; this.y = y; this.z = z; }

		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}
}
