// Stand-in for UnityEngine.Collision2D: the contact the host delivers to OnCollisionEnter2D.
namespace UnityEngine
{
	public class Collision2D
	{
		public Collider2D collider { get; }
		public Collider2D otherCollider { get; }
		public Vector2 relativeVelocity { get; }
		public GameObject gameObject { get { return collider.gameObject; } }

		internal Collision2D(Collider2D collider, Collider2D otherCollider, Vector2 relativeVelocity)
		{
			this.collider = collider;
			this.otherCollider = otherCollider;
			this.relativeVelocity = relativeVelocity;
		}
	}
}
