using UnityEngine;

/// <summary>
/// What deals a hit: its kind, damage and who it comes from.
/// </summary>
public interface ISetHit
{
	THit tHit { get; }
	int damage { get; }
	Component owner { get; }
}
