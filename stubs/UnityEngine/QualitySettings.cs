// Stand-in for UnityEngine.QualitySettings: the engine's default quality levels.
namespace UnityEngine
{
	public static class QualitySettings
	{
		static int level = 5;

		public static string[] names { get; } = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, names.Length - 1); }
	}
}
