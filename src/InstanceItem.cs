/*
 * Pickups placed on tiles whose sprite matches tile, each copy carrying the tile's unicId. A copy
 * whose id is already saved destroys itself on Start. Touching a GetHitItem that accepts it runs
 * the per-type collect, which records the id and leaves a short-lived hit effect.
 */
using UnityEngine;

public class InstanceItem : MonoBehaviour, ITmxTile, ICollectItem, IUnicId {
	public Sprite tile;
	public Vector3 offset;
	public Sprite[] ignoreTiles;

	[Header ("Item")]
	public uint _unicId;
	public TCollectItem _type;
	public GameObject hit;
	bool bPicked;
	public int _coins = 1;

	public void Start () {
		if (SavePoint.contains (unicId)) {
			Destroy (gameObject);
			return;
		}
	}
	public bool onTmxTile (InstanceManager manager, TileData tData, out Component o) {
		o = null;
		if (tile == tData.sprite) {
			Instantiate (this, tData.pos + offset, Quaternion.identity, tData.parent).unicId = tData.unicId;
			return true;
		} else {
			// A non-matching tile still counts as handled when InstanceTile.listIgnore finds its
			// sprite in ignoreTiles.
			return InstanceTile.listIgnore (ignoreTiles, tData.sprite);
		}
	}
	void OnTriggerEnter2D (Collider2D col) {
		// bPicked stops a second pickup from another trigger contact before Destroy takes effect
		// at the end of the frame.
		if (bPicked) {
			return;
		}
		GetHitItem player = col.GetComponent<GetHitItem> ();
		if (player != null && player.collectItem (this)) {
			bPicked = true;
			if (type == TCollectItem.coin) {
				collectCoin ();
			} else if (type == TCollectItem.key) {
				collectKey ();
			} else if (type == TCollectItem.cap) {
				collectCap ();
			} else if (type == TCollectItem.heart) {
				collectHeart ();
			} else if (type == TCollectItem.iceOrb) {
				collectIceOrb ();
			}
		}
	}
	public uint unicId {
		set {
			_unicId = value;
		}
		get {
			return _unicId;
		}
	}
	public TCollectItem type {
		get {
			return _type;
		}
	}
	public int coins {
		get {
			return _coins;
		}
	}
	public void collectCoin () {
		GameAssets.playSfx (AssetsTable.sfxCoin, 0.7f);
		collect ();
	}
	public void collectKey () {
		GameAssets.playSfx (AssetsTable.sfxCoin, 0.7f);
		collect ();
	}
	public void collectCap () {
		collect ();
	}
	public void collectHeart () {
		StatsCurrent.setUseLife ();
		GameAssets.playSfx (PlayerTable.sfxHeart, 0.6f);
		collect ();
	}
	public void collectIceOrb () {
		collect ();
	}
	void collect () {
		SavePoint.addEvent (unicId);
		// hit is unparented first so it outlives the item, then removed 0.1 s later.
		hit.transform.parent = null;
		hit.SetActive (true);
		Destroy (hit, 0.1f);
		Destroy (gameObject);
	}
}
