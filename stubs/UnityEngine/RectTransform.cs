// Stand-in for UnityEngine.RectTransform: a UI transform with a size.
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
