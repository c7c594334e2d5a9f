using InControl;
using UnityEngine;

/// <summary>
/// Reads a raw joystick through Unity's Input axes and buttons and presents it as an Xbox 360 pad,
/// so InputGame reports the Xbox layout.
/// </summary>
public class VirtualXbox360 : InputDevice {
	const float LowerDeadZone = 0.2f;
	const float UpperDeadZone = 0.9f;

	public VirtualXbox360() : base( "Xbox 360 Virtual" ) {
		DeviceClass = InputDeviceClass.Controller;
		DeviceStyle = InputDeviceStyle.Xbox360;

		// The left stick controls.
		AddControl( InputControlType.LeftStickLeft, "Left Stick Left",
			LowerDeadZone, UpperDeadZone );
		AddControl( InputControlType.LeftStickRight, "Left Stick Right",
			LowerDeadZone, UpperDeadZone );
		AddControl( InputControlType.LeftStickUp, "Left Stick Up",
			LowerDeadZone, UpperDeadZone );
		AddControl( InputControlType.LeftStickDown, "Left Stick Down",
			LowerDeadZone, UpperDeadZone );

		// The DPad controls.
		AddControl( InputControlType.DPadUp, "DPad Up" );
		AddControl( InputControlType.DPadDown, "DPad Down" );
		AddControl( InputControlType.DPadLeft, "DPad Left" );
		AddControl( InputControlType.DPadRight, "DPad Right" );

		// The analog trigger controls.
		AddControl( InputControlType.LeftTrigger, "Left Trigger",
			LowerDeadZone, UpperDeadZone );
		AddControl( InputControlType.RightTrigger, "Right Trigger",
			LowerDeadZone, UpperDeadZone );

		// The bumper controls.
		AddControl( InputControlType.LeftBumper, "Left Bumper" );
		AddControl( InputControlType.RightBumper, "Right Bumper" );

		// The action controls.
		AddControl( InputControlType.Action1, "A" );
		AddControl( InputControlType.Action2, "B" );
		AddControl( InputControlType.Action3, "X" );
		AddControl( InputControlType.Action4, "Y" );

		// The start/back buttons.
		AddControl( InputControlType.Start, "Start" );
		AddControl( InputControlType.Back, "Back" );
	}

	// This is called every frame and polls the Unity input.
	public override void Update( ulong updateTick, float deltaTime ) {
		// The left stick is normalized to X and Y axes.
		Vector2 value = new Vector2(
			Input.GetAxis("all.horizontal"),
			Input.GetAxis("all.vertical")
		);
		// The stick controls carry the 0.2/0.9 dead zones set in the constructor.
		UpdateLeftStickWithValue( value, updateTick, deltaTime );

		// The DPad is read from two axes.
		value.Set(
			Input.GetAxis("xbox.dPadHorizontal"),
			Input.GetAxis("xbox.dPadVertical")
		);
		// Each DPad axis splits into two non-negative halves: horizontal -1 gives Left 1 and Right
		// 0.
		UpdateWithValue( InputControlType.DPadLeft, Mathf.Max( 0.0f, -value.x ), updateTick, deltaTime );
		UpdateWithValue( InputControlType.DPadRight, Mathf.Max( 0.0f, value.x ), updateTick, deltaTime );
		UpdateWithValue( InputControlType.DPadUp, Mathf.Max( 0.0f, value.y ), updateTick, deltaTime );
		UpdateWithValue( InputControlType.DPadDown, Mathf.Max( 0.0f, -value.y ), updateTick, deltaTime );

		// Unity collects both bumper buttons as "JoystickButton4" and "JoystickButton5".
		UpdateWithState(InputControlType.LeftBumper, Input.GetKey(KeyCode.JoystickButton4), updateTick, deltaTime);
		UpdateWithState(InputControlType.RightBumper, Input.GetKey(KeyCode.JoystickButton5), updateTick, deltaTime);
		// The triggers are read as axes and assigned to LeftTrigger and RightTrigger.
		UpdateWithValue( InputControlType.LeftTrigger, Input.GetAxis( "xbox.leftTrigger" ), updateTick, deltaTime );
		// With the 0.2/0.9 dead zones, a trigger axis of 0.55 reads 0.5, and anything from 0.9 up
		// reads 1.
		UpdateWithValue( InputControlType.RightTrigger, Input.GetAxis( "xbox.rightTrigger" ), updateTick, deltaTime );

		// The action controls.
		UpdateWithState( InputControlType.Action1, Input.GetKey( KeyCode.JoystickButton0 ), updateTick, deltaTime );
		UpdateWithState( InputControlType.Action2, Input.GetKey( KeyCode.JoystickButton1 ), updateTick, deltaTime );
		UpdateWithState( InputControlType.Action3, Input.GetKey( KeyCode.JoystickButton2 ), updateTick, deltaTime );
		UpdateWithState( InputControlType.Action4, Input.GetKey( KeyCode.JoystickButton3 ), updateTick, deltaTime );

		// The start/back buttons.
		UpdateWithState( InputControlType.Start, Input.GetKey( KeyCode.JoystickButton7 ), updateTick, deltaTime );
		// Start is button 7 and Back is 6. On VirtualPlaystation2 those numbers are the bumpers,
		// so the two mappings cannot be shared.
		UpdateWithState( InputControlType.Back, Input.GetKey( KeyCode.JoystickButton6 ), updateTick, deltaTime );

		// Finally, we commit the state we set above.
		Commit( updateTick, deltaTime );
	}
}
