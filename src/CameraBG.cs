/*
 * Slides objCamera's local position by where target sits inside the min..max box, running after
 * other updates every frame.
 */
using UnityEngine;

public class CameraBG : MonoBehaviour {
	public Vector2 min, max;
	public Vector2 mov = new Vector2(8, 4);

	public Transform target, objCamera;

	void Start () {
		setPos();
	}

	void LateUpdate () {
		setPos();
	}

	void setPos() {
		Vector3 pos = objCamera.localPosition;
		pos.x = Mathf.InverseLerp(min.x, max.x, target.position.x);
		pos.y = Mathf.InverseLerp(min.y, max.y, target.position.y);

        // InverseLerp clamps to 0..1, which this maps to -mov..+mov, so the box centre gives 0 and
        // max.x gives mov.x.
        pos.x = (pos.x - 0.5f) * mov.x * 2;
        pos.y = (pos.y - 0.5f) * mov.y * 2;
        objCamera.localPosition = pos;
	}
}
