// Stand-in for UnityEngine.Shader: a named shader, and the global values shaders read.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		static readonly Dictionary<string, float> globals = new Dictionary<string, float>();

		public static Shader Find(string name) { return new Shader { name = name }; }
		public static void SetGlobalFloat(string name, float value) { globals[name] = value; }
		public static float GetGlobalFloat(string name) { return globals.TryGetValue(name, out float v) ? v : 0; }
	}
}
