/*
 * Hit source that passes itself to a touching collider's GetHit. directAddHit skips the trigger
 * and delivers the hit straight to a target, returning false for null.
 */
using UnityEngine;

public class SetHit : MonoBehaviour, ISetHit {
	public Component	_owner;

	public	THit	_tHit		= THit.normal;
	public	int	_damage		= 1;
	
	void OnTriggerEnter2D(Collider2D col) {
		GetHit hit = col.GetComponent<GetHit>();
		if(hit != null) {
			hit.addHit(this);
		}
	}

	public THit		tHit	{ get { return _tHit; }}

	public int		damage	{ get { return _damage; }}

	public new Component owner { get { return _owner; }}

	public bool directAddHit(IAddHit addHit) {
		if(addHit == null) return false;
		return addHit.onAddHit(this);
	}
}
