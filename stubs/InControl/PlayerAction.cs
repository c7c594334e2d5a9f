// Replacement for InControl's PlayerAction: the strongest of its key, mouse and pad bindings.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
	public class PlayerAction
	{
		readonly List<KeyCode> keys = new List<KeyCode>();
		readonly List<InputControlType> controls = new List<InputControlType>();
		bool wasPressed;

		public string Name { get; }
		public float Value { get; private set; }
		public bool IsPressed { get { return Value > 0; } }
		public bool WasPressed { get { return IsPressed && !wasPressed; } }
		/// <summary>The tick at which the value last changed.</summary>
		public ulong UpdateTick { get; private set; }

		internal PlayerAction(string name) { Name = name; }

		public void AddDefaultBinding(Key key)
		{
			keys.Add(key == Key.PadEnter ? KeyCode.KeypadEnter : (KeyCode)Enum.Parse(typeof(KeyCode), key.ToString()));
		}
		public void AddDefaultBinding(Mouse button) { keys.Add(button == Mouse.LeftButton ? KeyCode.Mouse0 : KeyCode.Mouse1); }
		public void AddDefaultBinding(InputControlType control) { controls.Add(control); }

		/// <summary>Reads the bindings; true when the value changed, with where the input came from.</summary>
		internal bool update(ulong tick, InputDevice device, out bool fromDevice)
		{
			wasPressed = IsPressed;
			float keyValue = 0, padValue = 0;
			foreach (KeyCode k in keys) if (Input.GetKey(k)) keyValue = 1;
			foreach (InputControlType c in controls) padValue = Math.Max(padValue, device.value(c));
			float value = Math.Max(keyValue, padValue);
			fromDevice = padValue > keyValue;
			if (value == Value) return false;
			Value = value;
			UpdateTick = tick;
			return value > 0;
		}
	}
}
