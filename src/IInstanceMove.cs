using UnityEngine;

/// <summary>
/// Something the map places, such as the player at its spawn tile or saved statue.
/// </summary>
public interface IInstanceMove
{
	void instanceMove(Vector3 pos);
}
