/*
 * On trigger entry, sends a hit of 99 damage with type _tHit to the IAddHit callback, but only
 * when the entering collider shares this object's tag.
 */
using UnityEngine;

public class GetTriggerKill : MonoBehaviour, ISetHit {
    public Behaviour callback;
	Component _owner;
	public THit _tHit = THit.normal;

	public THit tHit { get { return _tHit; } }
	public int damage { get { return 99; } }
	public Component owner { get { return _owner; } }

	void OnTriggerEnter2D(Collider2D col)
	{
		// Stored for every entering collider, so it holds the last one even when no hit is sent.
		_owner = col;
		if (isSameTag) { (callback as IAddHit).onAddHit(this); }
	}

	public bool isSameTag { get { 
			if (_owner == null) { return false; } 
			return _owner.CompareTag(tag); 
		} }
}
