using UnityEngine;

/// <summary>
/// A ladder: the platform at its top, and whether climbers are pulled to its middle.
/// </summary>
public interface ILadder
{
	Collider2D platform { get; }
	bool attractCenter { get; }
}
