/// <summary>
/// Told by InstanceTile when it is built from a tile.
/// </summary>
public interface IInstanceObject
{
	void onInstanceObject(InstanceManager manager, TileData tData);
}
