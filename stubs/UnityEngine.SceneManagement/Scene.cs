// Stand-in for UnityEngine.SceneManagement.Scene: the loaded scene and its root objects, active or not.
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get { return Host.sceneName; } }

		public GameObject[] GetRootGameObjects()
		{
			return Host.objects.Where(g => !g.destroyed && g.transform.parent == null).ToArray();
		}
	}
}
