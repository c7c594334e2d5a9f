/*
 * Sets a uniform scale from the curve at t/time each frame after play, and stops when t reaches
 * timeDisable unless timeDisable is non-positive.
 */
using UnityEngine;

public class ObjScale : MonoBehaviour {
	public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
	public float time = 1;
	public float timeDisable = 1f;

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
		transform.localScale = Vector3.one * curve.Evaluate(t/time);
		if(timeDisable > 0 && t >= timeDisable){
			enabled = false;
		}
	}
}
