/*
 * Trigger hazard that passes a hit of type _tHit with damage 99 to any touching collider that has
 * a GetHit component.
 */
using UnityEngine;

public class SetDie : MonoBehaviour, ISetHit {
	public Component	_owner;

	public	THit	_tHit		= THit.normal;
	

	void OnTriggerEnter2D(Collider2D col) {
		GetHit hit = col.GetComponent<GetHit>();
		if(hit != null) {
			hit.addHit(this);
		}
	}

	public THit		tHit	{ get { return _tHit; }}

	public int		damage	{ get { return 99; }}

	public new Component owner { get { return _owner; }}
}
