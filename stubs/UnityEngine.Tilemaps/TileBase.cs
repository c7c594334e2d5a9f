// Stand-in for UnityEngine.Tilemaps.TileBase.
namespace UnityEngine.Tilemaps
{
	public class TileBase : ScriptableObject { }
}
