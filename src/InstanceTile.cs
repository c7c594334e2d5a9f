/*
 * Places copies of this prefab for map tiles or tile objects whose sprite equals tile. Each copy
 * receives the map's id through any IUnicId component it carries. Tile placements also call
 * IInstanceObject.onInstanceObject, while object placements also copy rotation, scale and flips.
 * Other instancers reuse listIgnore so that listed sprites are claimed without creating anything.
 */
using UnityEngine;

using TMX;

public class InstanceTile : MonoBehaviour, ITmxTile, ItmxObject {

	public Sprite 		tile;
	public Vector3 		offset;
	public Sprite []	ignoreTiles;

	public bool onTmxTile(InstanceManager manager, TileData tData, out Component o){
		o = null;
		if(tile == tData.sprite){
			var newPref = InstanceManager.newPrefab(this, tData.parent);
			newPref.transform.position 	= tData.pos + offset;
			o = newPref;

			// GetComponent looks only on the copy's own GameObject, so components on children
			// never receive the id.
			var refUnicId = newPref.GetComponent(typeof(IUnicId)) as IUnicId;
			if(refUnicId != null)
				refUnicId.unicId 		= tData.unicId;

			var refIOB = newPref.GetComponent(typeof(IInstanceObject)) as IInstanceObject;
			if(refIOB != null)
				refIOB.onInstanceObject(manager, tData);

			return true;
		}
		return listIgnore(ignoreTiles, tData.sprite);
	}

	public bool onTmxObject(InstanceManager manager, Transform parent, TMX.Object oData, out Component o){
		o = null;
		if(tile == oData.tile){
			var newPref = InstanceManager.newPrefab(this, parent);
			newPref.transform.position 	= oData.pos + offset;
			newPref.transform.Rotate(oData.eulerAngles);
			o = newPref;
			var sRender = newPref.GetComponentInChildren<SpriteRenderer>();
			sRender.transform.localScale = oData.scale;
			sRender.flipX = oData.flipX;
			sRender.flipY = oData.flipY;
			// A flipped sprite is moved by half its scale on each flipped axis: scale (1,1) with
			// flipX adds 0.5 to local x.
			if(oData.flipX || oData.flipY) sRender.transform.localPosition += new Vector3(oData.flipX? oData.scale.x/2:0, oData.flipY? oData.scale.y/2:0, 0);

			var refUnicId = newPref.GetComponent(typeof(IUnicId)) as IUnicId;
			if(refUnicId != null)
				refUnicId.unicId 		= oData.unicId;
			return true;
		}
		return listIgnore(ignoreTiles, oData.tile);
	}

	/// <summary>
	/// A null array counts as empty and returns false.
	/// </summary>
	public static bool listIgnore(Sprite [] ignoreTiles, Sprite tile){
		for(int i = 0; ignoreTiles != null && i < ignoreTiles.Length; i ++)
			if(ignoreTiles[i] == tile) return true;
		return false;
	}

}
