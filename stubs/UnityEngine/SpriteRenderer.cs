// Stand-in for UnityEngine.SpriteRenderer: holds the sprite, colour, flips and size scripts set.
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
		public Vector2 size = Vector2.one;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = sprite == null ? Vector3.zero : (Vector3)sprite.size;
				return new Bounds(transform.position, Vector3.Scale(s, abs(transform.lossyScale)));
			}
		}

		internal static Vector3 abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
	}
}
