// Stand-in for UnityEngine.Screen: a 1920x1080 monitor and the resolutions it offers.
namespace UnityEngine
{
	public static class Screen
	{
		public static Resolution[] resolutions { get; } =
		{
			new Resolution { width = 1280, height = 720 },
			new Resolution { width = 1600, height = 900 },
			new Resolution { width = 1920, height = 1080 }
		};
		public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static bool fullScreen { get; set; } = true;

		/// <summary>
		/// The new size applies at once here; Unity applies it when the current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}
}
