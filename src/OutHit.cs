using UnityEngine;

/// <summary>
/// A hit as its target sees it. The target may make it fatal, or mark that it took effect.
/// </summary>
public class OutHit
{
	public readonly Component owner;
	public readonly int damage;
	public readonly THit tHit;
	public bool fatal;
	public bool effect;

	public OutHit(ISetHit hit)
	{
		owner = hit.owner;
		damage = hit.damage;
		tHit = hit.tHit;
	}

	public bool isNormal { get { return tHit == THit.normal; } }
	public bool isFire { get { return tHit == THit.fire; } }
	public bool isExplosion { get { return tHit == THit.explosion; } }
	public bool isLava { get { return tHit == THit.lava; } }
	public bool isSmash { get { return tHit == THit.smash; } }
	public bool isIce { get { return tHit == THit.ice; } }
}
