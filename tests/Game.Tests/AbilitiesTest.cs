/*
 * Plays the editor scene with scripted steps and checks what the player's roll, ladder climb and
 * bow leave behind in velocities, animation and actor states, hp and collision flags.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 4: rolling, climbing ladders, shooting arrows.</summary>
public class AbilitiesTest : EngineTest
{
	[Fact]
	public void aRollIsFasterAndNormalHitsMissIt()
	{
		play("editor", "RightArrow+X*20");
		Assert.Equal(10, player.rigb.velocity.x, 3);
		Assert.True(player.anim.GetCurrentAnimatorStateInfo(0).IsName("roll"));
		run("touch:slimeStep(Clone)");
		// Hp stays at 3, so a slime touch during the roll is not counted.
		Assert.Equal(3, player.status.hp);

		run("untouch:player.body,slimeStep(Clone)", "wait*10", "touch:slimeStep(Clone)");
		Assert.True(player.actor.stMove.active);
		// Back in the move state, the same touch costs one point, from 3 to 2.
		Assert.Equal(2, player.status.hp);
	}

	[Fact]
	public void upInsideALadderClimbsToItsTopPlatform()
	{
		play("editor", "touch:ladder (5)", "UpArrow*5");
		Assert.True(player.actor.stClimb.active);
		Assert.Equal(3, player.rigb.velocity.y);
		// 1.75 + 4 * 3 / 60 works out to 1.95.
		Assert.Equal(1.75f + 4 * 3 / 60f, player.transform.position.x, 3);
		Collider2D top = find("ladder top").GetComponent<Collider2D>();
		// The capsule and the ladder top do not collide while climbing.
		Assert.True(Physics2D.GetIgnoreCollision(player.cols.capsule, top));

		player.transform.position = new Vector3(23.75f, -6.9f, 0);
		run("UpArrow");
		Assert.True(player.actor.stMove.active);
		Assert.False(Physics2D.GetIgnoreCollision(player.cols.capsule, top));
	}

	[Fact]
	public void theFireKeyShootsAnArrowThatHurtsWhatItTouches()
	{
		play("editor", "LeftArrow", "Z");
		GameObject arrow = find("arrow(Clone)");
		Assert.Equal(new Vector2(-12, 0), arrow.GetComponent<Rigidbody2D>().velocity);
		Assert.True(player.actor.stBow.active);
		Assert.True(player.actor.stBow.bBowVel());

		run("touch:arrow(Clone),bat(Clone)", "wait");
		Assert.Contains("Stat kills +1", log);
		Assert.Null(Object.FindObjectOfType<Bat>());
		run("wait*90");
		// Assert.False relies on the object's bool conversion, which is false once the object is
		// destroyed.
		Assert.False(arrow);
	}
}
