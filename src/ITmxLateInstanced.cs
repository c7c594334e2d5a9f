/// <summary>
/// Called after every ITmxInstanced, for what needs the others finished (lines, lava).
/// </summary>
public interface ITmxLateInstanced
{
	void onTmxLateInstanced(InstanceManager manager, TMX.Properties prop);
}
