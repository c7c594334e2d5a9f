/*
 * Places a ladder for each map object whose type begins with "ladder", centred on the object's
 * rectangle and stretched to its height; platform and attractCenter are exposed through ILadder.
 */
using UnityEngine;
using DG.Tweening;

public class InstanceLadder : MonoBehaviour, ItmxObject, ILadder {
	public bool onTmxObject (InstanceManager manager, Transform parent, TMX.Object oData, out Component comp) {
		comp = null;
		if (oData.type == null || !oData.type.StartsWith ("ladder")) {
			return false;
		}
		// Centre of the object, with y going down: a 2×4 object at (10, 20) lands at (11, 18).
		Vector3 v3 = new Vector3 (oData.x + oData.width / 2, oData.y - oData.height / 2, parent.position.z);
		InstanceLadder lad = Instantiate (this, v3, Quaternion.identity, parent);
		lad.setData (oData);
		comp = lad;
		return true;
	}

	public Collider2D _platform;
	public bool _attractCenter = true;

	public Collider2D platform {
		get {
			return _platform;
		}
	}
	public bool attractCenter {
		get {
			return _attractCenter;
		}
	}
	void setData (TMX.Object oData) {
		name = oData.type + " (" + oData.id + ")";
		oData.tryBool ("attractCenter", out _attractCenter, _attractCenter);
		BoxCollider2D box = GetComponent<BoxCollider2D> ();
		box.size = new Vector2 (box.size.x, oData.height);
		_platform.transform.position = new Vector3 (_platform.transform.position.x, oData.y, _platform.transform.position.z);
	}
}
