// Stand-in for UnityEngine.Texture2D: blank, only its size is kept.
namespace UnityEngine
{
	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
}
