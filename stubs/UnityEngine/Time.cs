// Stand-in for UnityEngine.Time: frames of a sixtieth of a second, scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float unscaledTime { get; private set; }
		public static float timeScale { get; set; } = 1;
		/// <summary>
		/// Follows the scaled frame time here; Unity's is a fixed step set apart from the frame,
		/// 0.02 by default.
		/// </summary>
		public static float fixedDeltaTime { get { return deltaTime; } }

		internal static void advance()
		{
			deltaTime = Host.frameTime * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			unscaledTime += Host.frameTime;
		}

		internal static void reset()
		{
			deltaTime = time = timeSinceLevelLoad = unscaledTime = 0;
			timeScale = 1;
		}
	}
}
