// Stand-in for UnityEngine.SceneManagement.SceneManager: the load happens at the end of the frame,
// through the scene builder the host registered under that name.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Host.requestScene(sceneName); }
		public static Scene GetActiveScene() { return new Scene(); }
	}
}
