// Stand-in for UnityEngine.Input: answers with what the host holds this frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

		internal static void advance()
		{
			before.Clear();
			before.UnionWith(now);
			now.Clear();
			now.UnionWith(Host.held);
		}

		internal static void reset() { now.Clear(); before.Clear(); }

		public static bool GetKey(KeyCode key) { return now.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return now.Contains(key) && !before.Contains(key); }
		/// <summary>
		/// An axis that was never set gives 0 here, while Unity throws.
		/// </summary>
		public static float GetAxis(string axisName) { return Host.axes.TryGetValue(axisName, out float v) ? v : 0; }
	}
}
