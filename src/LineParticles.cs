/*
 * Plays the particles at a random local point between p1 and p2; if loopTimes has a positive part,
 * the next play follows after x plus random*y seconds.
 */
using UnityEngine;

public class LineParticles : MonoBehaviour {
	public bool autoPlay = true;
	public Vector3 p1, p2;
	public Vector2 loopTimes = Vector2.one;

	ParticleSystem part;

	void Start () {
		part = GetComponent<ParticleSystem>();
		if(autoPlay){
			play();
		}
	}
	
	public void play () {
		if(loopTimes.x > 0 || loopTimes.y > 0){
			Invoke("play", loopTimes.x + Random.value * loopTimes.y);
		}

		transform.localPosition = Vector3.Lerp(p1, p2, Random.value);
		part.Play();
	}
}
