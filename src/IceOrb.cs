/*
 * Circles an orb around the transform it was parented to, with the radius growing toward the
 * static distOrbs limit that every orb shares. IceSpell calls start once to detach it, then play
 * and stop; onHit spawns a break effect, notifies the spell and stops the orb.
 */
using UnityEngine;

public class IceOrb : MonoBehaviour {
	public static float distOrbs = distMax;

	public GameObject sprite, col;
  public ParticleSystem particle;
	public Vector3	rot	  = Vector3.forward;
	public float	vel	  = 1;

	public float	t	  = 1;

	public const float velTime = 2;
	public const float distMin = 0.1f;
	public const float distMax = 1.3f;


	private float			_dist;
	private Transform		target;
	private Vector3			pos	  = Vector3.zero;
	private IceSpell		iceRoot;

	public void start(IceSpell iceRoot) {
		this.iceRoot = iceRoot;
		this.target	= transform.parent;
		transform.parent = null;
	}

	void LateUpdate() {
		_dist = Mathf.Clamp(_dist+Time.deltaTime*velTime, 0, distOrbs);
		// t offsets the angle in half-turns, so t = 0.5 starts the orb a quarter turn ahead of t =
		// 0.
		float phase = t*Mathf.PI;
		pos.Set(Mathf.Sin(phase+Time.time*vel)*_dist, Mathf.Cos(phase+Time.time*vel)*_dist, 0);
		transform.position = target.position + pos;
		transform.Rotate(rot*Time.deltaTime);
	}

	public void play() {
		if(enabled) return;
		enabled = true;
		sprite.SetActive(true);
    col.SetActive(true);
    particle.Play();
		_dist = distMin;
	}

	public void stop() {
		enabled = false;
		sprite.SetActive(false);
    col.SetActive(false);
    particle.Stop();
	}

	public void onHit() {
		AssetsTable.instantiateOrbBreak(transform.position);
		iceRoot.hit();
		stop();
	}

}
