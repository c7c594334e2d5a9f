// Replacement for InControl's PlayerActionSet: a set of actions that reads the keyboard and its
// device (its pinned Device, else the manager's active one) every frame.
using System.Collections.Generic;

namespace InControl
{
	public abstract class PlayerActionSet
	{
		readonly List<PlayerAction> actions = new List<PlayerAction>();
		InputDevice activeDevice;

		protected PlayerActionSet() { InputManager.register(this); }

		public InputDevice Device { get; set; }
		/// <summary>The device that last gave input to the set; InputDevice.Null for the keyboard.</summary>
		public InputDevice ActiveDevice { get { return activeDevice ?? InputDevice.Null; } }

		protected PlayerAction CreatePlayerAction(string name)
		{
			var action = new PlayerAction(name);
			actions.Add(action);
			return action;
		}

		protected PlayerTwoAxisAction CreateTwoAxisPlayerAction(PlayerAction negativeX, PlayerAction positiveX, PlayerAction negativeY, PlayerAction positiveY)
		{
			return new PlayerTwoAxisAction(negativeX, positiveX, negativeY, positiveY);
		}

		public void Destroy() { InputManager.sets.Remove(this); }

		internal void update(ulong tick)
		{
			InputDevice device = Device ?? InputManager.ActiveDevice;
			foreach (PlayerAction a in actions)
				if (a.update(tick, device, out bool fromDevice))
					activeDevice = fromDevice ? device : null;
		}
	}
}
