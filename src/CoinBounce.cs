/*
 * Implements a pickup. On Start it destroys itself if SavePoint already holds its id; otherwise it
 * pops upward with a random velocity and enables its trigger collider after half a second. Being
 * accepted by a GetHitItem, or an onAddHit call, runs collect. collect records the id in
 * SavePoint, detaches and briefly shows objHit, and hides the pickup. While the water check
 * reports contact, drag and gravity change, and entering water spawns a splash.
 */
using UnityEngine;

public class CoinBounce : MonoBehaviour, ICollider2DCheck, ICollectItem, IUnicId, IAddHit {
	public uint _unicId;
	public TCollectItem _type;
	public int _coins = 1;
	public bool permanentEvent;
	public Rigidbody2D rigb;
	public Collider2D col;
	public Collider2DCheck water;
	public GameObject objHit;
	public Collider2D hitBlock;
	public Collider2D hitLava;

	bool bPicked = false;
	static RaycastHit2D hit;

	void Start () {
		if(SavePoint.contains(unicId, 0)){
			Destroy(gameObject);
			return;
		}

		if(hitBlock != null){
			Invoke("enableBlockHit", 0.5f);
		}

		if(rigb){
			// Horizontal speed falls in [-1.2, 1.2] and vertical in [8, 10], giving a scattered
			// upward pop.
			rigb.velocity = new Vector2(1.2f * Random.Range(-1f, 1f), Random.Range(8f, 10f));
		}
		// The collider starts disabled and turns on after 0.5 s, so the pickup cannot be taken in
		// the same moment it spawns.
		Invoke("active", 0.5f);
	}

	void enableBlockHit(){
		hitBlock.gameObject.SetActive(true);
		hitLava.gameObject.SetActive(true);
	}
	
	void FixedUpdate () {
		if(water == null) return;
		if(water.inCollisionSameTag){
			rigb.drag = 8;
			rigb.gravityScale = 0.4f;
		}else{
			rigb.drag = 0;
			rigb.gravityScale = 1;
		}
	}

	void active(){
		col.enabled = true;
	}

	void OnTriggerEnter2D(Collider2D col){
		if(bPicked) return;

		GetHitItem item = col.GetComponent<GetHitItem>();
		if(item != null){
			// Only a coin plays a sound; keys, caps and hearts simply collect.
			if(item.collectItem(this)){
				bPicked = true;
				//verificar qual premio o coin vai dar
				if(type == TCollectItem.coin){
					collectCoin();
				}else if(type == TCollectItem.key){
					collectKey();
				}else if(type == TCollectItem.cap){
					collectCap();
				}else if(type == TCollectItem.heart){
					collectHeart();
				}
			}
		}
	}

	public void onColEnter(Collider2DCheck obj){
		if(obj == water && water.isSameTag){
			// Casts from one unit above the water object, two units downward, to find the surface
			// point for the splash.
			hit = Physics2D.Raycast(water.transform.position + Vector3.up, Vector2.down, 2, water.layerMask);
			GameObject splashParticle = AssetsTable.instantiateSplash(hit.point, null);
			splashParticle.SetActive(true);
			Destroy(splashParticle, 0.8f);
		}
	}
	
	public void onColExit(Collider2DCheck obj){
		
	}

	#region ICollectItem implementation
	public TCollectItem type {
		get {
			return _type;
		}
	}
	public int coins{
		get {
			return _coins;
		}
	}
	public void collectCoin(){
		GameAssets.playSfx(AssetsTable.sfxCoin, 0.7f);
		collect();
	}
	public void collectKey(){
		collect();
	}
	public void collectCap(){
		collect();
	}
	public void collectHeart(){
		collect();
	}
	#endregion

	#region IUnicId implementation
	public uint unicId {
		get {
			return _unicId;
		}
		set {
			_unicId = value;
		}
	}
	#endregion

	#region IAddHit implementation
	public bool onAddHit (ISetHit hit){
		// collect clears enabled, so a second hit on the same pickup returns false.
		if(!enabled) return false;

		collect();
		return true;
	}
	#endregion

	void collect(){
		enabled = false;

		if(permanentEvent)
			SavePoint.addPermanentEvent(unicId, 0);
		else
			SavePoint.addEvent(unicId, 0);

		// objHit is detached so that hiding the pickup does not hide it; it is destroyed 0.1 s
		// later.
		objHit.transform.parent = null;
		objHit.SetActive(true);
		Destroy(objHit, 0.1f);
		gameObject.SetActive(false);
	}
}
