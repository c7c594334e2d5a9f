// Stand-in for UnityEngine.Rendering.SortingGroup: the game imports this namespace and uses nothing from it.
namespace UnityEngine.Rendering
{
	public class SortingGroup : Behaviour { }
}
