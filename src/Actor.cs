/*
 * Keeps one current State at a time: play exits the current state, makes itself current, sets its
 * end time and starts its animation by name. Update switches from move to roll or bow on a press
 * and back to move once the timed state has ended. StClimb.update enters and runs climbing, and
 * the trigger callbacks track the ladder being touched.
 */
using UnityEngine;

/// <summary>
/// The player's states, one at a time: moving, rolling (faster, normal hits miss), climbing a
/// ladder, and shooting the bow (slower). It sits on the body, so it hears the ladders it enters.
/// </summary>
public class Actor : MonoBehaviour
{
	public Animator anim;
	public Player player;
	public StMove stMove = new StMove { animName = "move" };
	public StRoll stRoll = new StRoll { animName = "roll", time = 0.5f };
	public StClimb stClimb = new StClimb { animName = "climb" };
	public StBow stBow = new StBow { animName = "bow", time = 0.3f };

	/// <summary>
	/// Null until Awake plays stMove; State.play checks for that.
	/// </summary>
	State state;
	ILadder ladder;
	Collider2D ladderCol;

	[System.Serializable]
	public class State
	{
		[System.NonSerialized] public Actor actor;
		public string animName;
		public float time;
		protected float tEnd;

		public bool active { get { return actor.state == this; } }

		public virtual void play()
		{
			if (actor.state != null) actor.state.exit();
			actor.state = this;
			// With time 0, as for move and climb, ended is true at once; roll ends 0.5 s after
			// play and bow 0.3 s after.
			tEnd = Time.time + time;
			actor.anim.Play(animName);
		}

		public virtual void exit() { }
		public bool ended { get { return Time.time >= tEnd; } }
	}

	[System.Serializable]
	public class StMove : State { }

	[System.Serializable]
	public class StRoll : State
	{
		public bool bRolling { get { return active; } }
		public bool bRollVel() { return active; }
	}

	[System.Serializable]
	public class StBow : State
	{
		public override void play()
		{
			base.play();
			// The arrow is shot once, on entering the state.
			actor.player.bow.shoot(actor.player, actor.player.dir);
		}

		public bool bBowVel() { return active; }
	}

	/// <summary>
	/// Up or down inside a ladder climbs at climbVel, through the platform at its top, and off it
	/// once above that platform.
	/// </summary>
	[System.Serializable]
	public class StClimb : State
	{
		public override void play()
		{
			base.play();
			// Climb is only played from update when a ladder is set, so ladder is non-null here;
			// the capsule then passes through the ladder's top platform.
			Physics2D.IgnoreCollision(actor.player.cols.capsule, actor.ladder.platform, true);
		}

		public override void exit()
		{
			// OnTriggerExit2D leaves climb before clearing ladder, so this normally still sees it.
			if (actor.ladder != null) Physics2D.IgnoreCollision(actor.player.cols.capsule, actor.ladder.platform, false);
		}

		public void update()
		{
			float y = InputGame.axis.Y;
			if (!active)
			{
				// Climbing starts only from move, inside a ladder, with vertical input of at least
				// 0.5 either way.
				if (actor.ladder != null && actor.stMove.active && Mathf.Abs(y) >= 0.5f) play();
				return;
			}
			Player player = actor.player;
			Transform t = player.transform;
			// Leaves when the ladder is gone or when climbing up past the top of its platform.
			if (actor.ladder == null || (y > 0 && t.position.y >= actor.ladder.platform.bounds.max.y))
			{
				actor.stMove.play();
				return;
			}
			if (actor.ladder.attractCenter)
			{
				Vector3 pos = t.position;
				// Only x moves toward the ladder's centre, at most climbVel per second.
				pos.x = Vector3.MoveTowards(pos, actor.ladderCol.bounds.center, player.climbVel * Time.deltaTime).x;
				t.position = pos;
			}
			player.rigb.gravityScale = 0;
			player.rigb.velocity = new Vector2(player.rigb.velocity.x, y * player.climbVel);
		}
	}

	void Awake()
	{
		foreach (State s in new State[] { stMove, stRoll, stClimb, stBow }) s.actor = this;
		stMove.play();
	}

	void Update()
	{
		// A paused game takes no input here.
		if (Time.timeScale == 0) return;
		if (stMove.active)
		{
			// Roll wins when both are pressed in one frame.
			if (InputGame.roll.WasPressed) stRoll.play();
			else if (InputGame.fire.WasPressed) stBow.play();
		}
		else if ((stRoll.active || stBow.active) && state.ended)
			stMove.play();
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		// Colliders without an ILadder are ignored; a newer ladder replaces the one held.
		ILadder l = col.GetComponent(typeof(ILadder)) as ILadder;
		if (l == null) return;
		ladder = l;
		ladderCol = col;
	}

	void OnTriggerExit2D(Collider2D col)
	{
		if (col != ladderCol) return;
		// Must run before ladder is cleared, so StClimb.exit can still restore the platform
		// collision.
		if (stClimb.active) stMove.play();
		ladder = null;
		ladderCol = null;
	}
}
