/// <summary>
/// A settings asset that GameMaster applies at start.
/// </summary>
public interface ISettings
{
	void initSettings();
}
