// Replacement for InControl's InputDeviceStyle.
namespace InControl
{
	public enum InputDeviceStyle { Unknown, Xbox360, XboxOne, PlayStation2, PlayStation3, PlayStation4 }
}
