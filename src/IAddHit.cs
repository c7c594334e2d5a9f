/// <summary>
/// What takes a hit; true when the hit was accepted.
/// </summary>
public interface IAddHit
{
	bool onAddHit(ISetHit hit);
}
