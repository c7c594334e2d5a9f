/*
 * An InControl device that presents a generic joystick as a PlayStation 2 controller. The
 * constructor declares the left stick with dead zones, triggers, bumpers, four face buttons and
 * Start/Select. Update polls Unity's input on each tick, writes each control's state and commits
 * it. InputGame attaches this device when opControler is 3.
 */
using InControl;
using UnityEngine;

public class VirtualPlaystation2 : InputDevice {
	/// <summary>
	/// Stick values below 0.2 read as zero and values above 0.9 read as full.
	/// </summary>
	const float LowerDeadZone = 0.2f;
	const float UpperDeadZone = 0.9f;

    public VirtualPlaystation2() : base( "Playstation 2 Virtual" ) {
		DeviceClass = InputDeviceClass.Controller;
		DeviceStyle = InputDeviceStyle.PlayStation2;

        // The left stick controls.
        AddControl( InputControlType.LeftStickLeft, "Left Stick Left",
            LowerDeadZone, UpperDeadZone );
		AddControl( InputControlType.LeftStickRight, "Left Stick Right",
            LowerDeadZone, UpperDeadZone );
		AddControl( InputControlType.LeftStickUp, "Left Stick Up",
            LowerDeadZone, UpperDeadZone );
		AddControl( InputControlType.LeftStickDown, "Left Stick Down",
            LowerDeadZone, UpperDeadZone );

        // No d-pad is declared, so controller movement comes only from the left stick. The
        // triggers are plain buttons with no dead zone because Update feeds them pressed or
        // released states.
        AddControl(InputControlType.LeftTrigger, "Left Trigger");
        AddControl(InputControlType.RightTrigger, "Right Trigger");

        // The bumper controls.
        AddControl( InputControlType.LeftBumper, "Left Bumper" );
		AddControl( InputControlType.RightBumper, "Right Bumper" );

        // The action controls.
        AddControl(InputControlType.Action1, "Cross");
		AddControl( InputControlType.Action2, "Circle" );
		AddControl( InputControlType.Action3, "Square" );
		AddControl( InputControlType.Action4, "Triangle" );

        // The start/back/select buttons.
        AddControl( InputControlType.Start, "Start" );
		AddControl( InputControlType.Select, "Select" );
	}

	// This is called every frame and polls the Unity input.
	public override void Update( ulong updateTick, float deltaTime ) {
		// Both axes come from custom Unity input axes named all.horizontal and all.vertical; these
		// must be defined in the project's input settings, or GetAxis throws.
		Vector2 value = new Vector2(
			Input.GetAxis("all.horizontal"),
			Input.GetAxis("all.vertical")
		);
		UpdateLeftStickWithValue( value, updateTick, deltaTime );

		// On this device, joystick buttons 6 and 7 are the bumpers and 4 and 5 are the triggers.
		UpdateWithState( InputControlType.LeftBumper, Input.GetKey( KeyCode.JoystickButton6 ), updateTick, deltaTime );
		UpdateWithState( InputControlType.RightBumper, Input.GetKey( KeyCode.JoystickButton7 ), updateTick, deltaTime );

        UpdateWithState(InputControlType.LeftTrigger, Input.GetKey(KeyCode.JoystickButton4), updateTick, deltaTime);
        UpdateWithState(InputControlType.RightTrigger, Input.GetKey(KeyCode.JoystickButton5), updateTick, deltaTime);

        // Button 2 is Cross (Action1), 1 is Circle, 3 is Square and 0 is Triangle, so jump and
        // submit follow button 2.
        UpdateWithState(InputControlType.Action1, Input.GetKey(KeyCode.JoystickButton2), updateTick, deltaTime);
        UpdateWithState(InputControlType.Action2, Input.GetKey(KeyCode.JoystickButton1), updateTick, deltaTime);
        UpdateWithState(InputControlType.Action3, Input.GetKey(KeyCode.JoystickButton3), updateTick, deltaTime);
        UpdateWithState(InputControlType.Action4, Input.GetKey(KeyCode.JoystickButton0), updateTick, deltaTime);

        // The start/back/select buttons.
        UpdateWithState( InputControlType.Start, Input.GetKey( KeyCode.JoystickButton9 ), updateTick, deltaTime );
		UpdateWithState( InputControlType.Select, Input.GetKey( KeyCode.JoystickButton8 ), updateTick, deltaTime );

		// Finally, we commit the state we set above.
		Commit( updateTick, deltaTime );
	}
}
