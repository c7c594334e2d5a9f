using UnityEngine;

/// <summary>
/// A pawn's body: its rigid body, its capsule and the checks around it.
/// </summary>
public class Colliders : MonoBehaviour
{
	public Rigidbody2D rigb;
	public Collider2D capsule;
	public Collider2DCheck jump, wall, water, ice, mushroom, view, awake, hole, lava;
}
