// Stand-in for UnityEngine.Light: a light placed in the scene.
namespace UnityEngine
{
	public class Light : Behaviour { }
}
