// Replacement for InControl's InputControlType: the controls of a pad that the game binds or feeds.
namespace InControl
{
	public enum InputControlType
	{
		LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight, DPadUp, DPadDown, DPadLeft, DPadRight,
		LeftTrigger, RightTrigger, LeftBumper, RightBumper, Action1, Action2, Action3, Action4,
		Start, Back, Select, Command
	}
}
