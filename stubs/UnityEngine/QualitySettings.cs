// Stand-in for UnityEngine.QualitySettings: the project's quality levels, best first.
namespace UnityEngine
{
	public static class QualitySettings
	{
		static int level;

		public static string[] names { get; } = { "High", "Medium", "Low" };
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, names.Length - 1); }
	}
}
