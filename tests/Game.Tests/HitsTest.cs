/*
 * Drives the editor scene with scripted inputs and touches, then checks hp, the HUD, the hit
 * statistic, death and the level reload, both with and without a bought save statue. Timing relies
 * on frame counts: the reload is checked 62 frames after death.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 6: hits take hp, the player dies and the level reloads at its checkpoint.</summary>
public class HitsTest : EngineTest
{
	[Fact]
	public void aHitTakesHpAndIsRecorded()
	{
		play("editor", "touch:slimeStep(Clone)");
		Assert.Equal(2, player.status.hp);
		Assert.Equal("2/3", player.statusHud.hud.hp.text);
		// bHit is a private static field, so it is read through reflection.
		Assert.True((bool)typeof(StatsCurrent).GetField("bHit", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null));
	}

	[Fact]
	public void dyingWithoutACheckpointStartsTheLevelOver()
	{
		// Touching bg.bot kills the player, and the reload must restore the coin and key picked up
		// just before.
		play("editor", "touch:coin(Clone)", "touch:key(Clone)", "touch:bg.bot");
		Assert.Equal(0, player.status.hp);
		Assert.False(player.enabled);
		// During the death the game runs at a fifth of normal speed.
		Assert.Equal(0.2f, Time.timeScale);
		Assert.True(player.anim.GetCurrentAnimatorStateInfo(0).IsName("die"));
		run("wait*30");
		// 30 frames in, the music is partway through its fade.
		Assert.InRange(one<MusicManager>().music.GetComponent<AudioSource>().volume, 0.41f, 0.79f);
		run("wait*31", "wait");
		Assert.Equal(1, Time.timeScale);
		// After the reload, time is back to 1, hp is full again, and the key count and items are
		// as they were at the level start.
		Assert.Equal(3, player.status.hp);
		Assert.Equal("0", player.statusHud.hud.key.text);
		Assert.True(find("coin(Clone)") && find("key(Clone)"));
	}

	[Fact]
	public void dyingReloadsAtTheBoughtStatueWithItsHpAndKey()
	{
		// Gives enough cons to buy the statue checkpoint.
		StatusHud.cons = 5;
		// The untouch ends the slime contact so later touches are separate events; DownArrow buys
		// the statue while the player touches it.
		play("editor", "touch:slimeStep(Clone)", "untouch:player.body,slimeStep(Clone)", "touch:key(Clone)", "touch:coin(Clone)",
			"touch:statueSave(Clone)", "DownArrow", "touch:cap(Clone)", "touch:bg.bot", "wait*62");
		// The player respawns at the statue with the 2 hp and 1 key held when it was bought. The
		// cap taken after buying is back, while the coin taken before buying stays gone.
		Assert.Equal(new Vector3(1.35f, -10.5f, 0), player.transform.position);
		Assert.Equal(2, player.status.hp);
		Assert.Equal("1", player.statusHud.hud.key.text);
		Assert.True(find("cap(Clone)"));
		Assert.DoesNotContain(Object.FindObjectsOfType<InstanceItem>(), i => i.name == "coin(Clone)" && i.transform.position.x < 3);
		// cons ends at 1.
		Assert.Equal(0, StatusHud.cons - 1);
	}

	[Fact]
	public void aCrushingBlockOrAHardLandingSmashesThePlayer()
	{
		play("editor", "touch:player.crush,block.lift");
		Assert.Equal(0, player.status.hp);
		// Being crushed turns off the player's collider object and leaves it with an upward
		// velocity of 2.
		Assert.False(player.cols.gameObject.activeSelf);
		Assert.Equal(new Vector2(0, 2), player.rigb.velocity);

		// Resets the host so the landing check starts from a fresh scene.
		Host.reset();
		play("editor");
		// A landing at 7 units per second does no harm, while one at 9 is fatal. The untouch
		// before the second touch makes it count as a new landing.
		player.rigb.velocity = new Vector2(0, -7);
		run("touch:block.ground");
		Assert.Equal(3, player.status.hp);
		player.rigb.velocity = new Vector2(0, -9);
		run("untouch:player.body,block.ground", "touch:block.ground");
		Assert.Equal(0, player.status.hp);
	}
}
