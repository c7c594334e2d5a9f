// Stand-in for UnityEngine.TextGenerator: measures text as half a font size per character and one
// font size per line, rich-text tags left out.
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public class TextGenerator
	{
		static string[] lines(string str) { return Regex.Replace(str ?? string.Empty, "<[^>]*>", string.Empty).Split('\n'); }

		public float GetPreferredWidth(string str, TextGenerationSettings settings)
		{
			return lines(str).Max(l => l.Length) * settings.fontSize * 0.5f;
		}

		public float GetPreferredHeight(string str, TextGenerationSettings settings)
		{
			return lines(str).Length * settings.fontSize;
		}
	}
}
