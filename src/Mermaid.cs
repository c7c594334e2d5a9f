/*
 * Runs the DOTweenPath forward and backward on separate repeating timers, where x is the first
 * delay and y the interval, and flips the sprite when going backward.
 */
using UnityEngine;
using DG.Tweening;

public class Mermaid : MonoBehaviour {
	public Vector2 playForward = Vector2.up;
	public Vector2 playBackward = Vector2.up;
	DOTweenPath dot;
	SpriteRenderer sRender;

	void Start() {
		sRender = GetComponent<SpriteRenderer>();
		dot = GetComponent<DOTweenPath>();
	
		InvokeRepeating("forward", playForward.x, playForward.y);
		InvokeRepeating("backward", playBackward.x, playBackward.y);
	}
	
	void forward() {
		sRender.flipX = false;
		dot.DOPlayForward();
	}

	void backward() {
		sRender.flipX = true;
		dot.DOPlayBackwards();
	}
}
