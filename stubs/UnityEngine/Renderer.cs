// Stand-in for UnityEngine.Renderer: holds its material and sorting; bounds where it is placed.
namespace UnityEngine
{
	public class Renderer : Behaviour
	{
		public Material sharedMaterial;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		Material instance;

		/// <summary>The renderer's own copy of its material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (instance == null || sharedMaterial != instance)
					sharedMaterial = instance = sharedMaterial == null ? new Material((Shader)null) : new Material(sharedMaterial);
				return instance;
			}
			set { sharedMaterial = value; }
		}

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
}
