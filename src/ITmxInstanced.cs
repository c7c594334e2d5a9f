/// <summary>
/// Called on what a handler built once the whole map exists, with its map properties.
/// </summary>
public interface ITmxInstanced
{
	void onTmxInstanced(InstanceManager manager, TMX.Properties prop);
}
