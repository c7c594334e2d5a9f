/*
 * Impact triggers made from "impact…" map objects. When hit, they compete through shared static
 * fields for the one nearest the player's listener. The first LateUpdate of a frame plays the
 * winner's sound, shakes the camera and clears the fields, so many hits in one frame give one
 * effect.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Tilemaps;

public class InstanceImpact : MonoBehaviour, ItmxObject {
	const float min = 6f;
	const float max = 12f;
	public AudioSource sfx;
	public Collider2D col;
	public Collider2D ignore;

	static float distMin = 0;
	static InstanceImpact objMin;

	public bool onTmxObject (InstanceManager manager, Transform parent, TMX.Object oData, out Component comp) {
		comp = null;
		if (oData.type == null || !oData.type.StartsWith ("impact")) {
			return false;
		}
		InstanceImpact obj = InstanceManager.newPrefab<InstanceImpact> (this, parent);
		obj.init (oData);
		comp = obj;
		return true;
	}
	void init (TMX.Object oData) {
		InstanceManager.initializeCollider (col, oData);
		// Expects to sit under an InstanceMove; its first Default-layer collider is ignored by
		// this trigger in Start.
		foreach (Collider2D c in GetComponentInParent<InstanceMove> ().GetComponentsInChildren<Collider2D>()) {
			if (c.gameObject.layer == LayerMask.NameToLayer ("Default")) {
				ignore = c;
				break;
			}
		}
	}
	void Start () {
		Physics2D.IgnoreCollision (col, ignore);
	}
	void LateUpdate () {
		if (objMin == null) {
			return;
		}
		objMin.sfx.Play ();
		// Shake falls with distance: d ≤ 4 gives 0.1 and d ≥ 8 gives 0; at d = 6, f = 0.5 eases to
		// 0.25, a shake of 0.025.
		float f = Mathf.InverseLerp (4f, 8f, distMin);
		f = DOVirtual.EasedValue (1, 0, f, Ease.OutQuad);
		Camera.main.gameObject.GetComponent <CameraShake> ().ShakeCamera (0.1f * f, 0.01f);
		objMin = null;
		distMin = 0;
	}
	void OnTriggerEnter2D (Collider2D col) {
		impact ();
	}
	public void impact () {
		if (Time.timeSinceLevelLoad < 0.1f) {
			return;
		}
		float d = Vector3.Distance (transform.position, Player.targetListener.position);
		if (d > max) {
			return;
		} else {
			if (objMin == null) {
				objMin = this;
				distMin = d;
			} else {
				if (d < distMin) {
					distMin = d;
					objMin = this;
				}
			}
		}
	}
}
