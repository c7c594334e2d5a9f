// Stand-in for UnityEngine.Camera: main is the first enabled camera tagged "MainCamera".
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public RenderTexture targetTexture;

		public static Camera main
		{
			get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
		}
	}
}
