/*
 * Spins the object clockwise about Z at velocity degrees per second, scaled by the curve at
 * t/time, until t reaches timeDisable.
 */
using UnityEngine;

public class ObjRotate : MonoBehaviour {
	public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
	public float time = 1;
	public float timeDisable = 1;
	public float velocity = 3f * 90;

	float t;
	
	public void play(){
		t = 0;
		enabled = true;
		apply();
	}
	
	void Update () {
		t += Time.deltaTime;
		apply();
	}
	
	void apply(){
		transform.Rotate(-Vector3.forward, velocity * Time.deltaTime * curve.Evaluate(t/time));
		if(timeDisable > 0 && t >= timeDisable){
			enabled = false;
			
		}
	}
}
