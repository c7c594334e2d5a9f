/*
 * Turns off its colliders 0.13 s after Start and fades the glow from white to transparent over
 * half a second, then destroys itself.
 */
using UnityEngine;
using DG.Tweening;

public class Pow : MonoBehaviour {
	public Collider2D[] cols;
	public SpriteRenderer glow;

	Color whiteAlpha = new Color(1, 1, 1, 0);
	float t;

	void Start(){
		Invoke("disable", 0.13f);
	}

	void disable(){
		for(int i=0; i<cols.Length; i++){
			cols[i].gameObject.SetActive(false);
		}
	}

	void Update(){
		glow.color = Color.Lerp(Color.white, whiteAlpha, DOVirtual.EasedValue(0, 1, t, Ease.OutSine));
		t += Time.deltaTime * 2;

		if(t >= 1.0f){
			Destroy(gameObject);
		}
	}
}
