/*
 * Character base that forwards rigb and anim to its cols and actor.
 */
using UnityEngine;

public class Pawn : MonoBehaviour {
	[Header("Pawn")]
	public Status	status;
	public Colliders cols;
	public Actor	actor;

	public Rigidbody2D rigb {
		get { return cols.rigb; }
	}

	public Animator anim	{
		get { return actor.anim; }
	}
}
