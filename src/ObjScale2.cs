/*
 * Pulses scale between scale1 and scale2 along the curve at t/time, and stops once t reaches
 * timeDisable.
 */
using UnityEngine;

public class ObjScale2 : MonoBehaviour {
	public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
	public Vector3 scale1 = Vector3.one;
	public Vector3 scale2 = Vector3.one * 1.2f;
	public float time = 1;
	public float timeDisable = 1f;


	float t;
	
	public void play(){
		t = 0;
		enabled = true;
		apply();
	}
	
	/// <summary>
	/// Resets t and applies once, so the scale snaps to the curve's start value (scale1 with the
	/// default curve).
	/// </summary>
	public void stop(){
		t = 0;
		enabled = false;
		apply();
	}
	
	void Update () {
		t += Time.deltaTime;
		apply();
	}
	
	void apply(){
		transform.localScale = Vector3.Lerp(scale1, scale2, curve.Evaluate(t/time));
		if(timeDisable > 0 && t >= timeDisable){
			enabled = false;
		}
	}
}
