/*
 * Spawns a copy of this prefab where a map tile's sprite equals tile, shifted by offset; jump
 * plays its sprite animation.
 */
using UnityEngine;

using TMX;

public class InstanceMushroom : MonoBehaviour, ITmxTile {

	public Sprite [] 	ignoreTiles;
	public Sprite 		tile;
	public Vector3 		offset;

	public SpriteAnim 	sAnim;



	public bool onTmxTile(InstanceManager manager, TileData tData, out Component o) {
		o = null;
		if(tile == tData.sprite){
			o = Instantiate(this, tData.pos + offset, Quaternion.identity, tData.parent);
			return true;
		}
		// No copy is made here; listIgnore returns true only when the sprite is in ignoreTiles.
		return InstanceTile.listIgnore(ignoreTiles, tData.sprite);
	}


	public void jump(){
		sAnim.play();
	}
}
