using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu]
public class TilesetData : ScriptableObject
{
	public TilesetSprite[] tilesets;

	/// <summary>
	/// Sorts by source name, compared by culture.
	/// </summary>
	[ContextMenu("Sort by source name")]
	void sort()
	{
		List<TilesetSprite> lTilesets = new List<TilesetSprite>(tilesets);
		lTilesets.Sort();
		tilesets = lTilesets.ToArray();
	}
}
