/*
 * Makes a 2D rigidbody float on the lava surface from ShaderSetManager. Each FixedUpdate pushes up
 * at every vPoints position, or at the object's own position when none are set. The force is
 * proportional to depth below surface plus offset, times mass. The first point found below that
 * line switches the body permanently to floating: zero gravity and the configured drags.
 */
using UnityEngine;

public class FloatWater : MonoBehaviour {
	public float offset;
	public Transform[] vPoints;
	public float linearDrag = 1;
	public float angularDrag = 1;
	public float floatForce = 10f;

	Rigidbody2D rigb;
	bool bFloating = false;

	void Start () {
		rigb = GetComponent<Rigidbody2D>();
		// An empty array is turned into null so FixedUpdate falls back to the object's own
		// position.
		if(vPoints != null && vPoints.Length == 0){
			vPoints = null;
		}
	}

	void FixedUpdate () {
		if(vPoints != null){
			foreach(Transform t in vPoints){
				addForcePos(t.position);
			}
		}else{
			addForce(transform.position);
		}

	}

	void addForce(Vector3 pos){
		if(!isFloating(pos)) return;

		float waterLine = surfaceLine() + offset;
		// Example: waterline 2, pos.y 1.5, floatForce 10, mass 2 gives an upward force of 10; a
		// point above the line pulls downward.
		rigb.AddForce(Vector2.up * (waterLine - pos.y) * floatForce * rigb.mass);
	}

	void addForcePos(Vector3 pos){
		if(!isFloating(pos)) return;
		
		float waterLine = surfaceLine() + offset;
		rigb.AddForceAtPosition(Vector3.up * (waterLine - pos.y) * floatForce * rigb.mass, pos);
	}
	
	bool isFloating(Vector3 pos){
		// Once set, floating mode is never left.
		if(bFloating) return true;
		
		if(pos.y < surfaceLine() + offset) {
			bFloating = true;
			rigb.gravityScale = 0;
			rigb.drag = linearDrag;
			rigb.angularDrag = angularDrag;
		}
		return bFloating;
	}

	public static float surfaceLine(){
		return ShaderSetManager.lavaOverflow.surface;
	}
}
