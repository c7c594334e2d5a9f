/*
 * Creates a torch from a tile or a tile object whose sprite equals tile. Once the player touches
 * it, the torch switches on every GameObject in vActive and then disables its own collider, so the
 * activation happens only once. Object placements also copy scale, rotation and flips onto the
 * torch.
 */
using UnityEngine;
using TMX;

public class InstanceTorch : MonoBehaviour,ITmxTile, ItmxObject {
	public Sprite 		tile;
	public Vector3 		offset;
	public Sprite []	ignoreTiles;

	[Header("Torch")]
	public SpriteRenderer render;
	public GameObject [] vActive;

	public bool onTmxTile(InstanceManager manager, TileData tData, out Component o){
		o = null;
		if(tile == tData.sprite){
			var torch = Instantiate(this, tData.pos + offset, Quaternion.identity, tData.parent);
			o = torch;
			torch.onInstantiate(manager.instanceMap);
			return true;
		}
		return InstanceTile.listIgnore(ignoreTiles, tData.sprite);
	}

	#region ItmxObject implementation
	public bool onTmxObject (InstanceManager manager, Transform parent, TMX.Object oData, out Component o){
		if(tile == oData.tile){
			// Object positions are relative here, so pos2 is added to the parent's position,
			// whereas the tile path uses tData.pos directly.
			var torch = Instantiate(this, oData.pos2 + parent.position + offset, Quaternion.identity, parent);
			// A horizontally flipped torch is moved half a unit to the left.
			torch.transform.position -= Vector3.right * (oData.flipX? 0.5f: 0);
			torch.transform.localScale = oData.scale;
			torch.transform.Rotate(oData.eulerAngles);
			torch.render.flipX = oData.flipX;
			torch.render.flipY = oData.flipY;
			torch.onInstantiate(manager.instanceMap);
			o = torch;
			return true;
		}
		o = null;
		return InstanceTile.listIgnore(ignoreTiles, oData.tile);
	}
	#endregion




	void onInstantiate (InstanceMap map){
	}


	void OnTriggerEnter2D(Collider2D col){
		if(col.CompareTag("Player")){
			// Disabling the collider stops any further OnTriggerEnter2D calls, so vActive is
			// switched on only once.
			GetComponent<Collider2D>().enabled = false;
			for(int i=0; i<vActive.Length; i++)
				vActive[i].SetActive(true);
		}
	}

}
