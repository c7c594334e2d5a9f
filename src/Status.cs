using UnityEngine;

/// <summary>
/// Hit points of a pawn or box. A hit is offered to the IStatus above it, which may refuse it; an
/// accepted hit takes its damage, all the hp when fatal, then the IStatus hears onHit, or onDie at 0.
/// </summary>
public class Status : MonoBehaviour, IAddHit
{
	public int hp = 1;
	public int maxHp = 1;
	public SpriteRenderer render;

	public bool isAlive { get { return hp > 0; } }

	IStatus callback { get { return GetComponentInParent(typeof(IStatus)) as IStatus; } }

	public virtual void setHp(int hp)
	{
		this.hp = Mathf.Clamp(hp, 0, maxHp);
	}

	/// <summary>
	/// False when already full, so the caller can leave a heart in the level.
	/// </summary>
	public bool addHp(int n)
	{
		if (hp >= maxHp) return false;
		setHp(hp + n);
		return true;
	}

	public bool onAddHit(ISetHit hit)
	{
		if (!isAlive) return false;
		OutHit outHit = new OutHit(hit);
		IStatus status = callback;
		if (!status.onAddHit(outHit)) return false;

		takeDamage(outHit.fatal ? hp : outHit.damage);
		if (isAlive) status.onHit(outHit);
		else status.onDie(outHit);
		return true;
	}

	protected virtual void takeDamage(int damage)
	{
		setHp(hp - damage);
	}
}
