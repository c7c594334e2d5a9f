/*
 * Turns a tile layer whose name starts with "hide" into a Tilemap and registers that Tilemap with
 * the InstanceHide above it. Player triggers on the layer are then forwarded to that InstanceHide.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

using TMX;

public class InstanceTilemapHide : MonoBehaviour, ItmxTilemap {

	public InstanceHide hide;

	public Tilemap onTmxTilemap(InstanceManager manager, Transform parent, TMX.Layer lData){
		if(!lData.name.StartsWith("hide")) return null;

		var newPref = InstanceManager.newPrefab(this, parent);
		// initializeElement runs before init, and init needs the copy to already sit under a
		// parent that has an InstanceHide.
		InstanceManager.initializeElement(manager, newPref, lData);
		return newPref.init(manager, lData);
	}

	Tilemap init(InstanceManager manager, TMX.Layer lData){
		hide = GetComponentInParent<InstanceHide>();
		hide.tilemapHide = GetComponent<Tilemap>();
		return hide.tilemapHide;
	}

	void OnTriggerEnter2D(Collider2D col){
		// Triggers that arrive before init has found an InstanceHide are dropped.
		if(hide)
			hide.onTriggerEnter2D(col);
	}


}
