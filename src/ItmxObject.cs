using UnityEngine;

/// <summary>
/// An object handler of InstanceTable.onObjects and onTileObjects; true when it took the object.
/// </summary>
public interface ItmxObject
{
	bool onTmxObject(InstanceManager manager, Transform parent, TMX.Object oData, out Component o);
}
