using UnityEngine;

/// <summary>
/// A group handler of InstanceTable.onElements; returns the new parent, or null to pass.
/// </summary>
public interface ItmxGroup
{
	Transform onTmxGroup(InstanceManager manager, Transform parent, TMX.Group gData);
}
