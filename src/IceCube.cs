/*
 * An enemy frozen in ice. Its first hit while enabled runs the death routine for the stored enemy
 * type and id, destroys the object and spawns an ice-break effect in its place.
 */
using UnityEngine;

public class IceCube : MonoBehaviour, IUnicId, IAddHit {
    public uint _unicId;
    public TEnemie enemie;
    public Collider2D colBlockHit;

    void Start()
    {
        // The block-hit collider is turned on half a second after Start.
        if(colBlockHit != null) { Invoke("enableBlockHit", 0.5f); }
    }

    void enableBlockHit() { colBlockHit.gameObject.SetActive(true); }

    public uint unicId { get { return _unicId; } set{ _unicId = value;} }


	public bool onAddHit(ISetHit hit) {
		// Disabled on the first hit, so later hits return false and the death never runs twice.
		if (!enabled) { return false;} 
		onDie ();
		return true;
	}

	public void onDie() {
		enabled = false;
		if (enemie == TEnemie.bat) {
			Bat.dieBat (transform, _unicId);
		} else if (enemie == TEnemie.slimeStep) {
			SlimeStep.dieSlimeStep (transform, _unicId);
		} else if (enemie == TEnemie.slimeJump) {
			SlimeJump.dieSlimeJump (transform, _unicId);
		} else if (enemie == TEnemie.cocoon) {
			Cocoon.dieCocoon (transform, _unicId, 3);
		} else if (enemie == TEnemie.butterfly) {
			Butterfly.dieButterfly (transform, _unicId, 3);
		} else if (enemie == TEnemie.spin) {
			Spin.dieSpin (transform, _unicId, 3);
		}
		// Destroy takes effect at the end of the frame, so the transform can still be read on the
		// next line.
		Destroy (gameObject);
		AssetsTable.instantiateIceBreak (transform.position, transform.parent);
	}
}
