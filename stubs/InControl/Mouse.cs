// Replacement for InControl's Mouse: the mouse buttons the game binds.
namespace InControl
{
	public enum Mouse { LeftButton, RightButton }
}
