/*
 * Bobs the object vertically around offset along a sine wave, with a random phase picked in Awake.
 */
using UnityEngine;

public class Senoid : MonoBehaviour {
	public Vector3 offset;
	[HideInInspector]
	public float rand;
	public float frequence = 1;
	public float amplitude = 0.1f;

	[ContextMenu("set Offset")]
	void setOffset(){
		offset = transform.localPosition;
	}

	void Awake(){
		// A phase in [0, 10) keeps copies from moving in step.
		rand = Random.Range(0, 10f);
		play();
	}

	void Update () {
		transform.localPosition = offset + Vector3.up * Mathf.Sin(rand + Time.time * frequence) * amplitude;
	}

	public void play(){
		enabled = true;
	}
}
