/*
 * Plays the editor scene and checks each enemy's behaviour. A bat wakes on a trigger, chases and
 * hurts; killed by an arrow, it drops three coins and is not back after a checkpoint. Slimes walk,
 * turn at walls, speed up on seeing the player and jump. A cocoon and a butterfly explode after
 * seeing the player. Ice freezes a slime into a cube that breaks for coins, and a spinner takes
 * hits only from ice.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 7: enemies chase, hurt, die with coins, stay dead past a checkpoint, freeze into ice.</summary>
public class EnemiesTest : EngineTest
{
	[Fact]
	public void aBatWakesChasesHurtsAndStaysDeadPastACheckpoint()
	{
		// A static value set before play, as BoxesTest does before its own statue save.
		StatusHud.cons = 5;
		play("editor");
		Bat bat = one<Bat>();
		Assert.False(bat.enabled);
		run("touch:bat.awake,player.body", "wait*10");
		Assert.True(bat.enabled);
		// Both velocity parts are negative, so the bat moves left and down.
		Assert.True(bat.rigb.velocity.x < 0 && bat.rigb.velocity.y < 0);
		Assert.Contains("bat", Host.sounds);
		run("touch:bat(Clone)");
		Assert.Equal(2, player.status.hp);

		run("Z", "touch:arrow(Clone),bat(Clone)", "wait");
		Assert.False(bat);
		Assert.Contains("Stat kills +1", log);
		Assert.Equal(3, Object.FindObjectsOfType<CoinBounce>().Length);
		run("touch:statueSave(Clone)", "DownArrow", "Alpha1", "wait*2");
		Assert.Null(one<Bat>());
	}

	[Fact]
	public void slimesWalkTurnAndJump()
	{
		play("editor", "wait*2");
		SlimeStep step = Object.FindObjectsOfType<SlimeStep>().First(s => s.transform.position.y < -10);
		Assert.Equal(-2, step.rigb.velocity.x);
		run("touch:slimeStep.wall,block.ground", "wait");
		Assert.Equal(2, step.rigb.velocity.x);
		// Scale x becomes -1 as the walk reverses from -2 to 2.
		Assert.Equal(-1, step.transform.localScale.x);
		run("touch:slimeStep.view,player.body", "wait");
		Assert.Equal(3, step.rigb.velocity.x);

		step.transform.position = new Vector3(16.2f, -10.75f, 0);
		run("wait");
		Assert.Equal(1, step.dir);

		SlimeJump jump = one<SlimeJump>();
		run("wait*90");
		Assert.Equal(9, jump.rigb.velocity.y);
	}

	[Fact]
	public void aCocoonSeeingThePlayerExplodesForACoin()
	{
		play("editor", "touch:cocoon.view,player.body");
		Assert.True(one<Cocoon>().alert.activeSelf);
		run("wait*31");
		Assert.Null(one<Cocoon>());
		Assert.NotNull(one<Pow>());
		Assert.Single(Object.FindObjectsOfType<CoinBounce>());
	}

	[Fact]
	public void aButterflyChasesThePlayerThenExplodes()
	{
		play("editor");
		one<Player>().transform.position = new Vector3(17, -10.5f, 0);
		run("wait*2", "touch:butterfly.view,player.body", "wait");
		Butterfly butterfly = one<Butterfly>();
		Assert.True(butterfly.alert.activeSelf);
		Assert.False(butterfly.GetComponent<RectView>().enabled);
		run("wait*150");
		Assert.False(butterfly);
		Assert.NotNull(one<Pow>());
		Assert.Contains("Stat kills +1", log);
	}

	[Fact]
	public void iceFreezesAnEnemyIntoACubeThatBreaksForCoins()
	{
		play("editor");
		SlimeStep step = Object.FindObjectsOfType<SlimeStep>().First(s => s.transform.position.y < -10);
		uint id = step.unicId;
		// onAddHit returns true when the ice shield's hit is taken, and the swap to a cube shows
		// after the next wait.
		Assert.True(step.GetComponent<Status>().onAddHit(one<Player>().iceOrb.iceShield));
		run("wait");
		Assert.False(step);
		IceCube cube = one<IceCube>();
		Assert.Equal(TEnemie.slimeStep, cube.enemie);
		Assert.Equal(id, cube.unicId);
		run("Z", "touch:arrow(Clone),ice slimeStep(Clone)", "wait");
		Assert.False(cube);
		Assert.Equal(2, Object.FindObjectsOfType<CoinBounce>().Length);
	}

	[Fact]
	public void onlyIceHurtsASpinner()
	{
		play("editor");
		// true lets the search find the spinner while it is inactive.
		Spin spin = InstanceManager.singleton.instanceMap.GetComponentInChildren<Spin>(true);
		Assert.False(spin.status.onAddHit(Prefabs.arrow));
		Assert.True(spin.status.onAddHit(one<Player>().iceOrb.iceShield));
	}
}
