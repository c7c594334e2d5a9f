/// <summary>
/// SavePoint event slots, added to an object's id. Slots 0, 1 and 4 are used by items, hearts and
/// treasure caps.
/// </summary>
public static class TEvent
{
	public const uint buyLife = 2;
	public const uint unlock = 3;
}
