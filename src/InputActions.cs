/*
 * Defines the game's InControl action set: a main movement axis, two keyboard-only axes that split
 * arrows from WASD, and gameplay and menu buttons. The constructor creates each action by name and
 * builds the three two-axis actions. It then always adds keyboard and mouse defaults, and adds
 * controller defaults only on request. InputGame compares the update ticks of the split axes to
 * tell which keyboard half was used last.
 */
using System;

using InControl;

//重写Action下的InControl类

public class InputActions : PlayerActionSet {
	/// <summary>
	/// Main directions that feed axis; each takes both the arrow and the WASD key.
	/// </summary>
	public PlayerAction left;
	public PlayerAction right;
	public PlayerAction up;
	public PlayerAction down;
	public PlayerTwoAxisAction axis;

	/// <summary>
	/// Arrow-only (1) and WASD-only (2) directions; they get no controller bindings, so axis1 and
	/// axis2 move only from the keyboard.
	/// </summary>
	public PlayerAction left1;
	public PlayerAction right1;
	public PlayerAction up1;
	public PlayerAction down1;
	public PlayerAction left2;
	public PlayerAction right2;
	public PlayerAction up2;
	public PlayerAction down2;
	public PlayerTwoAxisAction axis1;
	public PlayerTwoAxisAction axis2;

	public PlayerAction fire;
	public PlayerAction jump;
	public PlayerAction roll;
	public PlayerAction action;
	public PlayerAction change;

	/// <summary>
	/// Menu buttons; InputModuleActions gives submit and cancel to the UI input module.
	/// </summary>
	public PlayerAction pause;
	public PlayerAction submit;
	public PlayerAction cancel;
	public PlayerAction option3;

	public InputActions(bool bJoystickBindings) {
		left = CreatePlayerAction("Move Left");
		right = CreatePlayerAction("Move Right");
		down = CreatePlayerAction("Move Down");
		up = CreatePlayerAction("Move Up");
		// Arguments go negative X, positive X, negative Y, positive Y, so down reads as -Y and up
		// as +Y.
		axis = CreateTwoAxisPlayerAction(left, right, down, up);

		left1 = CreatePlayerAction("Left1");
		right1 = CreatePlayerAction("Right1");
		down1 = CreatePlayerAction("Down1");
		up1 = CreatePlayerAction("Up1");
		axis1 = CreateTwoAxisPlayerAction(left1, right1, down1, up1);

		left2 = CreatePlayerAction("Left2");
		right2 = CreatePlayerAction("Right2");
		down2 = CreatePlayerAction("Down2");
		up2 = CreatePlayerAction("Up2");
		axis2 = CreateTwoAxisPlayerAction(left2, right2, down2, up2);

		fire = CreatePlayerAction("Fire");
		jump = CreatePlayerAction("Jump");
		roll = CreatePlayerAction("Roll");
		action = CreatePlayerAction("Action");
		change = CreatePlayerAction("Change");

		pause = CreatePlayerAction("Pause");
		submit = CreatePlayerAction("Submit");
		cancel = CreatePlayerAction("Cancel");
		option3 = CreatePlayerAction("Option3");

		// Controller bindings are skipped when bJoystickBindings is false, which InputGame passes
		// for opControler 1.
		createKeyboardBindings();
		if (bJoystickBindings) {
			createJoystickBindings();
		}
	}

	//绑定按键
	public void createKeyboardBindings() {
		// One key can drive several actions at once: UpArrow and W also trigger jump, and
		// DownArrow and S also trigger action, so pressing up both moves and jumps.
		up.AddDefaultBinding(Key.UpArrow);
		up.AddDefaultBinding(Key.W);
		up1.AddDefaultBinding(Key.UpArrow);
		up2.AddDefaultBinding(Key.W);

		down.AddDefaultBinding(Key.DownArrow);
		down.AddDefaultBinding(Key.S);
		down1.AddDefaultBinding(Key.DownArrow);
		down2.AddDefaultBinding(Key.S);

		left.AddDefaultBinding(Key.LeftArrow);
		left.AddDefaultBinding(Key.A);
		left1.AddDefaultBinding(Key.LeftArrow);
		left2.AddDefaultBinding(Key.A);

		right.AddDefaultBinding(Key.RightArrow);
		right.AddDefaultBinding(Key.D);
		right1.AddDefaultBinding(Key.RightArrow);
		right2.AddDefaultBinding(Key.D);

		fire.AddDefaultBinding(Key.Z);
		fire.AddDefaultBinding(Key.Y);
		fire.AddDefaultBinding(Mouse.LeftButton);

		jump.AddDefaultBinding(Key.UpArrow);
		jump.AddDefaultBinding(Key.W);
		jump.AddDefaultBinding(Key.Space);

		roll.AddDefaultBinding(Key.X);
		roll.AddDefaultBinding(Mouse.RightButton);

		action.AddDefaultBinding(Key.DownArrow);
		action.AddDefaultBinding(Key.S);

		change.AddDefaultBinding(Key.C);
		change.AddDefaultBinding(Key.E);

		// Escape raises both pause and cancel, and Space raises both jump and submit.
		pause.AddDefaultBinding(Key.Escape);
		submit.AddDefaultBinding(Key.Space);
		submit.AddDefaultBinding(Key.Return);
		submit.AddDefaultBinding(Key.PadEnter);

		cancel.AddDefaultBinding(Key.Escape);
		cancel.AddDefaultBinding(Key.Backspace);

		option3.AddDefaultBinding(Key.Tab);
	}

	public void createJoystickBindings() {
		// Only the main directions get stick and d-pad bindings.
		up.AddDefaultBinding(InputControlType.LeftStickUp);
		up.AddDefaultBinding(InputControlType.DPadUp);
		down.AddDefaultBinding(InputControlType.LeftStickDown);
		down.AddDefaultBinding(InputControlType.DPadDown);
		left.AddDefaultBinding(InputControlType.LeftStickLeft);
		left.AddDefaultBinding(InputControlType.DPadLeft);
		right.AddDefaultBinding(InputControlType.LeftStickRight);
		right.AddDefaultBinding(InputControlType.DPadRight);

		// Action1 is shared by jump and submit, Action2 by roll and cancel, and Action4 by action
		// and option3.
		fire.AddDefaultBinding(InputControlType.Action3);
		fire.AddDefaultBinding(InputControlType.RightTrigger);
		jump.AddDefaultBinding(InputControlType.Action1);
		roll.AddDefaultBinding(InputControlType.Action2);
		roll.AddDefaultBinding(InputControlType.LeftTrigger);
		action.AddDefaultBinding(InputControlType.Action4);
		change.AddDefaultBinding(InputControlType.LeftBumper);
		change.AddDefaultBinding(InputControlType.RightBumper);

		pause.AddDefaultBinding(InputControlType.Command);
		submit.AddDefaultBinding(InputControlType.Action1);
		cancel.AddDefaultBinding(InputControlType.Action2);
		option3.AddDefaultBinding(InputControlType.Action4);
	}
}
