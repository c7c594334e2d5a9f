/*
 * One tileset's sprites and tiles, ordered by source; terranIds store four-digit codes.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

[System.Serializable]
public class TilesetSprite : System.IComparable<TilesetSprite>
{
	public string source;
	public Sprite[] sprites;
	public Tile[] tiles;
	public int[] terranIds;

	public int CompareTo(TilesetSprite other)
	{
		return source.CompareTo(other.source);
	}

	/// <summary>
	/// Returns the code's last digit, e.g. 1023 gives 3, or -1 when spriteId is out of range.
	/// </summary>
	public int decode(int spriteId)
	{
		if (spriteId < 1 || spriteId > terranIds.Length)
			return -1;

		int tId = terranIds[spriteId - 1];
		return tId % 10;
	}

	/// <summary>
	/// Packs four digits, e.g. (1, 0, 2, 3) into 1023, and returns the 1-based index of the first
	/// matching code, or 0 if none matches.
	/// </summary>
	public int encode(int t1, int t2, int t3, int t4)
	{
		int tInd = t1 * 1000 + t2 * 100 + t3 * 10 + t4;
		for (int a = 0; a < terranIds.Length; a++)
		{
			if (terranIds[a] == tInd)
				return a + 1;
		}
		return 0;
	}
}
