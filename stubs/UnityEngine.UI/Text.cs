// Stand-in for UnityEngine.UI.Text: holds its text and font settings.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		public string text = string.Empty;
		public Font font;
		public FontStyle fontStyle;
		public int fontSize = 14;

		public TextGenerator cachedTextGenerator { get; } = new TextGenerator();
		public TextGenerationSettings GetGenerationSettings(Vector2 extents) { return new TextGenerationSettings { fontSize = fontSize }; }
	}
}
