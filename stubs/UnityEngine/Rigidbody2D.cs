// Stand-in for UnityEngine.Rigidbody2D: not simulated. It keeps the velocity scripts give it (forces
// change it) and does not move by itself; auto mass is the area of its colliders.
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float drag, angularDrag = 0.05f, gravityScale = 1, mass = 1;
		public RigidbodyType2D bodyType;
		public RigidbodyConstraints2D constraints;
		[SerializeField] bool autoMass;

		public bool useAutoMass
		{
			get { return autoMass; }
			set
			{
				autoMass = value;
				if (value) mass = GetComponents<Collider2D>().Where(c => !(c is CompositeCollider2D)).SelectMany(c => c.boxes()).Sum(b => b.size.x * b.size.y);
			}
		}

		public void AddForce(Vector2 force)
		{
			if (bodyType == RigidbodyType2D.Dynamic) velocity += force / mass * Time.fixedDeltaTime;
		}

		public void AddForceAtPosition(Vector2 force, Vector2 position) { AddForce(force); }
	}
}
