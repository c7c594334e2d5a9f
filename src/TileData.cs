/*
 * Carries one map cell's data to the tile handlers. unicId packs id, column and row, e.g. id 3 at
 * (5, 2) gives 30050020.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class TileData
{
	public uint id;
	public uint unicId { get { return id * 10000000 + (uint)(i * 10000) + (uint)(j * 10); } }
	public int i;
	public int j;
	public TMX.Layer layer;
	public Transform parent;
	public Tilemap tilemap;
	public Vector3 pos;
	public Sprite sprite;
	public Tile tile;
}
