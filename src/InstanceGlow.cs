/*
 * Turns each map tile layer whose name begins with "glow" into a copy of this prefab and returns
 * its Tilemap; other layers get null.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.Tilemaps;

public class InstanceGlow : MonoBehaviour, ItmxTilemap {
	public Tilemap onTmxTilemap (InstanceManager manager, Transform parent, TMX.Layer lData) {
		if (!lData.name.StartsWith ("glow")) {
			return null;
		}
		InstanceGlow obj = InstanceManager.newPrefab (this, parent);
		InstanceManager.initializeElement (manager, obj, lData);
		return obj.setData (manager, lData);
	}
	Tilemap setData (InstanceManager manager, TMX.Layer lData) {
		return GetComponent<Tilemap> ();
	}
}
