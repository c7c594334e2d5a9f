/*
 * Plays a random clip from clip at a random pitch within pitch.x..pitch.y, on Start and on each
 * play call.
 */
using UnityEngine;

public class AudioPlay : MonoBehaviour {
	public AudioClip[] clip;

	AudioSource aSource;
    public Vector2 pitch = new Vector2(0.9f, 1.1f);

    void Start () {
		aSource = GetComponent<AudioSource>();
		play();
	}

	public void play() {
		aSource.clip = clip[Random.Range(0, clip.Length)];
        aSource.pitch = Mathf.Lerp(pitch.x, pitch.y, Random.value);
		aSource.Play();
    }
}
