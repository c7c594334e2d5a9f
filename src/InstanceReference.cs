/*
 * Creates a named, sized marker from a map object typed exactly "reference", centred on the
 * object's rectangle.
 */
using UnityEngine;

using TMX;

public class InstanceReference : MonoBehaviour, ItmxObject {

	public Vector2 	size;

	Collider 		col;

	/// <summary>
	/// These are corners computed from the centre: position (5,3) with size (4,2) gives min (3,2)
	/// and max (7,4), and z stays the same.
	/// </summary>
	public Vector3 	min {get{return transform.position - (Vector3)(size * 0.5f); }}
	public Vector3 	max {get{return transform.position + (Vector3)(size * 0.5f); }}

	public bool onTmxObject(InstanceManager manager, Transform parent, TMX.Object oData, out Component o){
		o = null;
		if(oData.type == null || !oData.type.Equals("reference")) return false;

		var newPref 	= InstanceManager.newPrefab(this, parent);
		newPref.transform.position 	= new Vector3(oData.x + oData.width/2, oData.y - oData.height/2, parent.position.z);

		newPref.name 			= oData.name;
		newPref.size			= new Vector2(oData.width, oData.height);
		o = newPref;
		return true;
	}
}
