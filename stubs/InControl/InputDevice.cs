// Replacement for InControl's InputDevice: a pad whose controls are fed each frame by Update, with
// dead zones, and committed together.
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
	public class InputDevice
	{
		/// <summary>Stands for "no pad": the keyboard's device.</summary>
		public static readonly InputDevice Null = new InputDevice("None");

		class Control { public float lower, upper = 1, next, value; }
		readonly Dictionary<InputControlType, Control> controls = new Dictionary<InputControlType, Control>();

		public string Name { get; }
		public InputDeviceClass DeviceClass { get; protected set; }
		public InputDeviceStyle DeviceStyle { get; protected set; }
		/// <summary>The strength the game asked the pad to vibrate at; 0 when stopped.</summary>
		public float Vibration { get; private set; }

		public InputDevice(string name) { Name = name; }

		/// <summary>
		/// The name is ignored in this stub, while InControl keeps it as the new control's handle.
		/// </summary>
		protected void AddControl(InputControlType type, string name) { controls[type] = new Control(); }
		protected void AddControl(InputControlType type, string name, float lowerDeadZone, float upperDeadZone)
		{
			controls[type] = new Control { lower = lowerDeadZone, upper = upperDeadZone };
		}

		public virtual void Update(ulong updateTick, float deltaTime) { }

		/// <summary>
		/// updateTick and deltaTime are ignored here; the value is only held in next until Commit,
		/// unlike InControl, which tracks them per control.
		/// </summary>
		protected void UpdateWithValue(InputControlType type, float value, ulong updateTick, float deltaTime)
		{
			if (controls.TryGetValue(type, out Control c))
				c.next = c.upper <= c.lower ? value : Mathf.InverseLerp(c.lower, c.upper, value);
		}

		protected void UpdateWithState(InputControlType type, bool state, ulong updateTick, float deltaTime)
		{
			UpdateWithValue(type, state ? 1 : 0, updateTick, deltaTime);
		}

		protected void UpdateLeftStickWithValue(Vector2 value, ulong updateTick, float deltaTime)
		{
			UpdateWithValue(InputControlType.LeftStickLeft, Mathf.Max(0, -value.x), updateTick, deltaTime);
			UpdateWithValue(InputControlType.LeftStickRight, Mathf.Max(0, value.x), updateTick, deltaTime);
			UpdateWithValue(InputControlType.LeftStickUp, Mathf.Max(0, value.y), updateTick, deltaTime);
			UpdateWithValue(InputControlType.LeftStickDown, Mathf.Max(0, -value.y), updateTick, deltaTime);
		}

		/// <summary>Makes this frame's values current; true when any control changed.</summary>
		protected bool Commit(ulong updateTick, float deltaTime)
		{
			bool changed = false;
			foreach (Control c in controls.Values)
			{
				changed |= c.value != c.next;
				c.value = c.next;
			}
			if (changed) InputManager.changed(this);
			return changed;
		}

		internal float value(InputControlType type) { return controls.TryGetValue(type, out Control c) ? c.value : 0; }

		public void Vibrate(float intensity) { Vibration = intensity; }
		public void StopVibration() { Vibration = 0; }
	}
}
