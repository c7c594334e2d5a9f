/// <summary>
/// Told when a Collider2DCheck starts or stops touching.
/// </summary>
public interface ICollider2DCheck
{
	void onColEnter(Collider2DCheck obj);
	void onColExit(Collider2DCheck obj);
}
