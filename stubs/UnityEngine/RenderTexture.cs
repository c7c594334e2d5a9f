// Stand-in for UnityEngine.RenderTexture: a camera's target, only its size is kept.
namespace UnityEngine
{
	public sealed class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}
}
