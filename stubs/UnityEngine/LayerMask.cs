// Stand-in for UnityEngine.LayerMask: a bit per layer.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		public int value;

		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		/// <summary>
		/// Resolves only built-in names, while Unity also resolves user-named layers.
		/// </summary>
		public static int NameToLayer(string name) { return Array.IndexOf(builtIn, name); }
	}
}
