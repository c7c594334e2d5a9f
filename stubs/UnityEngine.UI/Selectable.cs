// Stand-in for UnityEngine.UI.Selectable: a UI control with its tint colours.
namespace UnityEngine.UI
{
	public class Selectable : Behaviour
	{
		public ColorBlock colors;
	}
}
