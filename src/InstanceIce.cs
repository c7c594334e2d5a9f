/*
 * Makes a box or polygon collider, through InstanceTable.instantiateCollider, for each map object
 * whose type begins with "ice"; objects with no type are skipped.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Tilemaps;

public class InstanceIce : MonoBehaviour, ItmxObject {
	public BoxCollider2D prefBox;
	public PolygonCollider2D prefPoly;

	public bool onTmxObject (InstanceManager manager, Transform parent, TMX.Object oData, out Component o) {
		o = null;
		if (oData.type == null || !oData.type.StartsWith ("ice")) {
			return false;
		}
		o = InstanceTable.instantiateCollider (parent, oData, prefBox, prefPoly);
		return true;
	}
}
