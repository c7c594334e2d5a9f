/// <summary>
/// The owner of a Status: decides whether a hit lands, then hears of the hit or the death.
/// </summary>
public interface IStatus
{
	bool onAddHit(OutHit hit);
	void onHit(OutHit hit);
	void onDie(OutHit hit);
}
