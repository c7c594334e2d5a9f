// Stand-in for UnityEngine.RenderTexture: a camera's target, blank.
namespace UnityEngine
{
	public sealed class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { }
	}
}
