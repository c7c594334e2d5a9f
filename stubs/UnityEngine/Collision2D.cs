// Stand-in for UnityEngine.Collision2D: the contact the host delivers to OnCollisionEnter2D.
namespace UnityEngine
{
	public class Collision2D
	{
		public Collider2D collider { get; }
		public Vector2 relativeVelocity { get; }

		internal Collision2D(Collider2D collider, Vector2 relativeVelocity)
		{
			this.collider = collider;
			this.relativeVelocity = relativeVelocity;
		}
	}
}
