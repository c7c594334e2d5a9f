/// <summary>
/// What collects items; false leaves the item in the level.
/// </summary>
public interface IOnCollectItem
{
	bool onCollectItem(ICollectItem item);
}
