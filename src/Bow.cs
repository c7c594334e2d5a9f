using UnityEngine;

/// <summary>
/// The player's bow: shoots an arrow, a SetHit flying the way the player faces.
/// </summary>
public class Bow : MonoBehaviour
{
	public SetHit prefArrow;
	public float speed = 12;
	public float life = 1.5f;

	public SetHit shoot(Pawn owner, float dir)
	{
		SetHit arrow = Instantiate(prefArrow, transform.position, Quaternion.identity);
		arrow._owner = owner;
		arrow.transform.localScale = new Vector3(dir, 1, 1);
		arrow.GetComponent<Rigidbody2D>().velocity = Vector2.right * dir * speed;
		StatsCurrent.addArrow(1);
		Destroy(arrow.gameObject, life);
		return arrow;
	}
}
