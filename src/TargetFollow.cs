/*
 * Eases toward target plus offset with SmoothDamp over about 0.3 s, and follow snaps there at
 * once, also from the context menu.
 */
using UnityEngine;

public class TargetFollow : MonoBehaviour {
	public Transform target;
	public Vector3 offset;
	
	private Vector3 vel;

	[ContextMenu("Follow")]
	public void follow() {
		transform.position = target.position+offset;
	}

	private Vector3 posFollow { get {
		return target.position+offset;
	}}
	
	void Update () {
		transform.position = Vector3.SmoothDamp(transform.position, posFollow, ref vel, 0.3f);
	}
}
