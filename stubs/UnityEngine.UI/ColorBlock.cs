// Stand-in for UnityEngine.UI.ColorBlock: a selectable's tint colours.
using System;

namespace UnityEngine.UI
{
	[Serializable]
	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor, disabledColor;
	}
}
