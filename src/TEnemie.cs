/// <summary>
/// Six enemy kinds, from bat to spin.
/// </summary>
public enum TEnemie { bat, slimeStep, slimeJump, cocoon, butterfly, spin }
