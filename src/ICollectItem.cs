/// <summary>
/// An item that can be collected, and the coins it gives.
/// </summary>
public interface ICollectItem
{
	TCollectItem type { get; }
	int coins { get; }
}
