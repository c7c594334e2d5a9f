/// <summary>
/// Two keyboard layouts, Xbox, XboxOne, Playstation and Other.
/// </summary>
public enum TDeviceStyle { Keyboard1, Keyboard2, Xbox, XboxOne, Playstation, Other }
