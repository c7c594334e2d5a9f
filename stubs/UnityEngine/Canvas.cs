// Stand-in for UnityEngine.Canvas: holds its sorting layer.
namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public string sortingLayerName = "Default";
	}
}
