/*
 * Loops an AudioSource between tIni and tEnd and fades it with DOTween, with every target volume
 * taken relative to the volume captured in Awake.
 */
using UnityEngine;
using DG.Tweening;

public class AudioLoop : MonoBehaviour {
	public float tIni, tEnd;
	AudioSource aSource;
	float volume;

	void Awake() {
		aSource = GetComponent<AudioSource>();
		volume = aSource.volume;
	}

	void Update() {
		if (aSource.time > tEnd){
			// Jumps back by the loop length and keeps the overshoot, so tIni 2, tEnd 10 and time
			// 10.03 become 2.03.
			aSource.time -= tEnd - tIni;
		}
		
	}

	//当clip播放完后连续循环播，循环条件为(tEnd - tIni)
	public void play() {
		aSource.Play();
	}

	public void fadeIn(float t) {
		aSource.DOFade(volume, t).SetEase(Ease.OutSine);
	}

	public void fadeVolume(float volume, float t) {
		aSource.DOFade(this.volume * volume, t).SetEase(Ease.OutSine);
	}

	public void fadeOut(float t) {
		aSource.DOFade(0, t).SetEase(Ease.OutSine);
    }
}
