// Stand-in for UnityEngine.Collider: the 3D collider type, only named by the game.
namespace UnityEngine
{
	public class Collider : Component { }
}
