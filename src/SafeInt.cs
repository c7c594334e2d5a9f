/// <summary>
/// A counter of StatsCurrent.
/// </summary>
public struct SafeInt
{
	public int value;
}
