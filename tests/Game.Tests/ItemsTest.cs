/*
 * Checks collecting items by touch and how the HUD counts them. This covers a heart that is only
 * taken when hp is below full, and coins spilled from a box by an arrow. Each touch is a separate
 * event, so touching one item twice needs an untouch in between.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 5: items are collected once and counted on the HUD; drops can be taken after half a second.</summary>
public class ItemsTest : EngineTest
{
	HUD hud { get { return one<HUD>(); } }

	[Fact]
	public void itemsAreCollectedOnceAndShownOnTheHud()
	{
		play("editor", "touch:coin(Clone)", "touch:key(Clone)", "touch:cap(Clone)", "touch:iceOrb(Clone)", "wait");
		Assert.Equal(new[] { "1", "1", "1", "3/3" }, new[] { hud.coins.text, hud.key.text, hud.caps.text, hud.hp.text });
		Assert.True(hud.spell.gameObject.activeSelf);
		// After collection, every item near the start other than the heart is gone or inactive.
		Assert.DoesNotContain(Object.FindObjectsOfType<InstanceItem>(), i => i.type != TCollectItem.heart && i.gameObject.activeInHierarchy && i.transform.position.x < 10);

		run("touch:heart(Clone)");
		// At full hp the heart is not taken.
		Assert.True(find("heart(Clone)"));
		one<Player>().status.setHp(2);
		// At 2 hp the heart is taken, hp returns to 3 and its sound plays.
		run("untouch:player.body,heart(Clone)", "touch:heart(Clone)", "wait");
		Assert.Equal("3/3", hud.hp.text);
		Assert.Contains("heart", Host.sounds);

		// A new item from onTiles[4] placed on the player is still there after being touched.
		InstanceItem orb = Object.Instantiate((InstanceItem)Prefabs.table.onTiles[4], one<Player>().transform.position, Quaternion.identity);
		run("touch:" + orb.name, "wait");
		Assert.True(orb);
	}

	[Fact]
	public void droppedCoinsBounceOutAndWaitHalfASecond()
	{
		// Z fires an arrow, and its hit on the box spills three coins moving up at 8 to 10.
		play("editor", "Z", "touch:arrow(Clone),box(Clone)");
		CoinBounce[] coins = Object.FindObjectsOfType<CoinBounce>();
		Assert.Equal(3, coins.Length);
		Assert.All(coins, c => Assert.InRange(c.rigb.velocity.y, 8, 10));
		// A coin touched straight away is not counted.
		run("touch:coin drop(Clone)");
		Assert.Equal("0", hud.coins.text);
		// After 30 frames two coins can be taken, leaving one.
		run("wait*30", "touch:coin drop(Clone)", "touch:coin drop(Clone)");
		Assert.Equal("2", hud.coins.text);
		Assert.Single(Object.FindObjectsOfType<CoinBounce>());
	}
}
