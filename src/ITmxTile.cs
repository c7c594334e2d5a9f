using UnityEngine;

/// <summary>
/// A tile handler of InstanceTable.onTiles; true when it took the tile, with what it built.
/// </summary>
public interface ITmxTile
{
	bool onTmxTile(InstanceManager manager, TileData tData, out Component o);
}
