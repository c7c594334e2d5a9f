// Stand-in for UnityEngine.Debug: log lines go to the console as they come.
using System;
using System.Linq;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>Not engine API: each line as it is logged, for the host to show or check.</summary>
		public static event Action<string> logged;

		static void write(string line)
		{
			Console.WriteLine(line);
			logged?.Invoke(line);
		}

		public static void Log(object message) { write(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { write("Warning: " + message); }
		public static void LogError(object message) { write("Error: " + message); }
		public static void LogException(Exception e)
		{
			string at = (e.StackTrace ?? string.Empty).Split('\n').Select(l => l.Trim()).FirstOrDefault(l => !l.StartsWith("at System.")) ?? string.Empty;
			write("Exception: " + e.GetType().Name + ": " + e.Message + " " + at);
		}
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
