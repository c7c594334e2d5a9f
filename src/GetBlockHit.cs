/*
 * Reports a smash hit of 99 damage to an IAddHit callback when a collision's relative speed
 * reaches relativeVelocity, or when useTrigger is set, on a trigger that is neither used by an
 * effector nor tagged "box".
 */
using UnityEngine;

public class GetBlockHit : MonoBehaviour, ISetHit {
    public Behaviour callback;
    public bool useTrigger;
    public float relativeVelocity;
	Component _owner;

	public THit tHit { get { return THit.smash; } }
	public int damage { get { return 99; } }
	public Component owner { get { return _owner; } }

	void OnCollisionEnter2D(Collision2D col)
	{
		if (col.relativeVelocity.magnitude >= relativeVelocity) {
			// The owner is set before the callback so the callback can read it.
			_owner = col.collider;
			(callback as IAddHit).onAddHit (this);
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (useTrigger && !col.usedByEffector && !col.CompareTag("box")){
			_owner = col;
			(callback as IAddHit).onAddHit (this);
		}
	}
}
