using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// A layer handler of InstanceTable.onElements; returns the tilemap it built, or null to pass.
/// </summary>
public interface ItmxTilemap
{
	Tilemap onTmxTilemap(InstanceManager manager, Transform parent, TMX.Layer lData);
}
