// Replacement for InControl's Key: the keyboard keys the game binds.
namespace InControl
{
	public enum Key { UpArrow, DownArrow, LeftArrow, RightArrow, W, A, S, D, Z, Y, X, C, E, Space, Escape, Return, PadEnter, Backspace, Tab }
}
