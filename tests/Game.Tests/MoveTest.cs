/*
 * Plays the editor scene with held keys and checks the player's velocity, facing and physics
 * settings. It covers running, jumping, swimming, ice, dropping through boxes and mushroom
 * bounces. Each key step runs one frame, so "RightArrow*10" holds the key for ten frames.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 3: running, jumping, swimming, ice, dropping through, mushrooms, facing.</summary>
public class MoveTest : EngineTest
{
	[Fact]
	public void arrowsRampTheVelocityAndTurnThePlayer()
	{
		// The run speed ramps by 0.25 per frame, reaching 2.5 after 10 frames and 5 after 20.
		play("editor", "RightArrow*10");
		Assert.Equal(2.5f, player.rigb.velocity.x, 3);
		run("RightArrow*10");
		Assert.Equal(5, player.rigb.velocity.x, 3);
		// One frame without input loses 0.5.
		run("wait");
		Assert.Equal(4.5f, player.rigb.velocity.x, 3);
		// Pressing the other way first stops the player, and only the next frame turns it.
		run("LeftArrow");
		Assert.Equal(0, player.rigb.velocity.x);
		run("LeftArrow");
		Assert.Equal(-1, player.transform.localScale.x);
		// After four frames, D turns the player right again.
		run("D*4");
		Assert.Equal(1, player.transform.localScale.x);
	}

	[Fact]
	public void aJumpNeedsGroundAndIsLowerWithDownHeld()
	{
		play("editor", "Space");
		Assert.Equal(5, player.rigb.velocity.y);
		// Holding down while jumping gives 3.75, three quarters of the normal 5.
		run("wait*2", "DownArrow+Space");
		Assert.Equal(3.75f, player.rigb.velocity.y);

		player.rigb.velocity = Vector2.zero;
		// Lifted 3 units into the air, the player cannot jump.
		player.transform.position += Vector3.up * 3;
		run("wait", "Space");
		Assert.Equal(0, player.rigb.velocity.y);

		// Another standing spot where a jump works.
		player.transform.position = new Vector3(23.7f, -7.25f, 0);
		run("wait", "Space");
		Assert.Equal(5, player.rigb.velocity.y);
	}

	[Fact]
	public void inWaterThePlayerSwimsSlowerAndCanJump()
	{
		play("editor", "touch:player.water,water.lake", "RightArrow*20");
		// In water the run speed is halved, drag is 8, gravity is 0.4 and a splash spawns.
		Assert.Equal(2.5f, player.rigb.velocity.x, 3);
		Assert.Equal(8, player.rigb.drag);
		Assert.Equal(0.4f, player.rigb.gravityScale);
		Assert.NotNull(find("splash(Clone)"));

		player.transform.position = new Vector3(6.5f, -10.2f, 0);
		run("wait", "Space");
		Assert.Equal(5, player.rigb.velocity.y);
		Assert.Contains("jumpWater", Host.sounds);
	}

	[Fact]
	public void onIceTheOldSpeedMostlyCarriesOver()
	{
		play("editor", "touch:player.ice,ice (4)", "touch:player.jump,ice (4)", "RightArrow*20");
		// On ice, 20 frames of input only reach a speed between 0.1 and 1.
		Assert.InRange(player.rigb.velocity.x, 0.1f, 1);
	}

	[Fact]
	public void downOnABoxDropsThroughItForAMoment()
	{
		// Holding down on a box makes the player's capsule ignore the box; 19 frames later the two
		// collide again.
		play("editor", "touch:player.jump,box(Clone)", "DownArrow*11");
		Collider2D box = find("box(Clone)").GetComponent<Collider2D>();
		Assert.True(Physics2D.GetIgnoreCollision(player.cols.capsule, box));
		run("wait*19");
		Assert.False(Physics2D.GetIgnoreCollision(player.cols.capsule, box));
	}

	[Fact]
	public void aMushroomBouncesThePlayerInTheAir()
	{
		play("editor", "touch:player.mushroom,mushroom(Clone)");
		Assert.Equal(6.5f, player.rigb.velocity.y);
		Assert.True(find("mushroom(Clone)").GetComponentInChildren<SpriteAnim>().enabled);

		player.rigb.velocity = Vector2.zero;
		run("touch:player.jump,block.ground");
		// Landing on plain ground gives no bounce.
		Assert.Equal(0, player.rigb.velocity.y);
	}
}
