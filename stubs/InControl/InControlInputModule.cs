// Replacement for InControl's InControlInputModule: the UI module holding the menu's submit,
// cancel and move actions.
using UnityEngine;

namespace InControl
{
	public class InControlInputModule : MonoBehaviour
	{
		public PlayerAction SubmitAction { get; set; }
		public PlayerAction CancelAction { get; set; }
		public PlayerTwoAxisAction MoveAction { get; set; }
	}
}
