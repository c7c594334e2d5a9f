// Stand-in for UnityEngine.UI.Button.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	/// <summary>
	/// Nothing here fires onClick on click or submit, unlike Unity's Button.
	/// </summary>
	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();
	}
}
