/// <summary>
/// An object with the map id that SavePoint records its events under.
/// </summary>
public interface IUnicId
{
	uint unicId { get; set; }
}
