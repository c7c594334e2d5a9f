using UnityEngine;

/// <summary>
/// A manager listed in InstanceTable.onManagers: told before and after each map is built, and by
/// InstanceManager.Start.
/// </summary>
public interface ITmxManager
{
	void onTmxInitMap(InstanceManager manager);
	void onTmxFinishMap(InstanceManager manager);
	void onStart(InstanceManager manager);
}
