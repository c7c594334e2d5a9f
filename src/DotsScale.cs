/*
 * Scales a row of dots with a shared curve, each dot lagging the previous one and multiplied by
 * the scale captured in Awake.
 */
using UnityEngine;

public class DotsScale : MonoBehaviour {
	public SpriteRenderer[] dots;
	public AnimationCurve curve = AnimationCurve.Linear(0,0,1,1);
	public float time = 1;
	public float timeDisable = 1f;
	
	float t;
	Vector3[] scales;
	
	void Awake () {
		scales = new Vector3[dots.Length];
		for(int i=0; i<dots.Length; i++){
			scales[i] = dots[i].transform.localScale;
		}
		
	}
	
	public void play(){
		t = 0;
		enabled = true;
		
		for(int i=0; i<dots.Length; i++){
			apply(dots[i], scales[i], i * 0.33f);
		}
	}
	
	void Update () {
		t += Time.deltaTime;
		
		for(int i=0; i<dots.Length; i++){
			apply(dots[i], scales[i], i * 0.33f);
		}
	}
	
	void apply(SpriteRenderer spt, Vector3 scale, float delay){
		// The curve time shifts back by i*0.33/time; with time 1, the third dot evaluates at
		// t-0.66. The component turns itself off when t reaches timeDisable, and a non-positive
		// timeDisable never stops it.
		spt.transform.localScale = scale * curve.Evaluate(t - delay/time);
		if(timeDisable > 0 && t >= timeDisable){
			enabled = false;
		}
	}
}
