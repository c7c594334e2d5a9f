// Replacement for InControl's InputDeviceClass.
namespace InControl
{
	public enum InputDeviceClass { Unknown, Controller }
}
