// Stand-in for UnityEngine.Sprite: a named piece of a texture, sized in world units.
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		internal Vector2 size;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { size = rect.size / pixelsPerUnit, name = texture == null ? "sprite" : texture.name };
		}
	}
}
