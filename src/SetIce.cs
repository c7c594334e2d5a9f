/*
 * Damage-free ice hit from an enabled orb; when the target's GetHit accepts it, the orb breaks
 * through onHit.
 */
using UnityEngine;

public class SetIce : MonoBehaviour, ISetHit {
	public	Pawn	pawn;
  public  IceOrb orb;
	
	void OnTriggerEnter2D(Collider2D col) {
		if(!orb.enabled) return;
		GetHit hit = col.GetComponent<GetHit>();
		if(hit != null && hit.addHit(this)) {
			orb.onHit();
		}
	}

	public THit		tHit	{ get { return THit.ice; }}

	public int		damage	{ get { return 0; }}

	public new Component owner { get { return pawn; }}
}
