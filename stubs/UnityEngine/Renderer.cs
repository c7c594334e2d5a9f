// Stand-in for UnityEngine.Renderer: holds its material and sorting; bounds where it is placed.
namespace UnityEngine
{
	public class Renderer : Behaviour
	{
		public Material sharedMaterial;
		public string sortingLayerName = "Default";
		public int sortingOrder;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
}
