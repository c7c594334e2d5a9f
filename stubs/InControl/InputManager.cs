// Replacement for InControl's InputManager: once a frame, before the scripts' Update, the attached
// devices update and then every action set reads them.
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
	public static class InputManager
	{
		static readonly List<InputDevice> devices = new List<InputDevice>();
		internal static readonly List<PlayerActionSet> sets = new List<PlayerActionSet>();
		static InputDevice active;
		static ulong tick;

		static InputManager()
		{
			Host.beforeUpdate += update;
			Host.onReset += () => { devices.Clear(); sets.Clear(); active = null; };
		}

		/// <summary>The device last used, else the last attached; InputDevice.Null when none.</summary>
		public static InputDevice ActiveDevice { get { return active ?? InputDevice.Null; } }

		public static void AttachDevice(InputDevice device) { devices.Add(device); active = device; }

		public static void DetachDevice(InputDevice device)
		{
			devices.Remove(device);
			if (active == device) active = devices.Count > 0 ? devices[devices.Count - 1] : null;
		}

		internal static void changed(InputDevice device) { active = device; }
		internal static void register(PlayerActionSet set) { sets.Add(set); }

		static void update()
		{
			tick++;
			foreach (InputDevice d in devices.ToArray()) d.Update(tick, Time.deltaTime);
			foreach (PlayerActionSet s in sets.ToArray()) s.update(tick);
		}
	}
}
