/*
 * Plays the editor scene, breaks boxes with arrows and checks what each box type leaves. An
 * explosive box flashes, then is replaced by a blast and coins. A treasure box gives coins and a
 * cap, and is replaced by an opened box once the cap is collected. After a checkpoint, a broken
 * treasure box stays gone, but its cap is there again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 8: normal, explosive and treasure boxes.</summary>
public class BoxesTest : EngineTest
{
	/// <summary>
	/// Counts only coin drops, so caps from treasure boxes are left out.
	/// </summary>
	int coins { get { return Object.FindObjectsOfType<CoinBounce>().Count(c => c.type == TCollectItem.coin); } }

	[Fact]
	public void anExplosiveBoxFlashesThenBlasts()
	{
		play("editor", "Z", "touch:arrow(Clone),boxExplosive(Clone)");
		GameObject box = find("boxExplosive(Clone)");
		Assert.True(box.GetComponent<InstanceBox>().hit.activeSelf);
		Assert.Equal(0, coins);
		run("wait*30");
		Assert.False(box);
		Pow pow = one<Pow>();
		Assert.Equal(3, coins);
		run("touch:blast");
		Assert.Equal(1, one<Player>().status.hp);
		run("wait*30");
		Assert.False(pow);
	}

	[Fact]
	public void aTreasureBoxDropsACapAndComesBackOpened()
	{
		play("editor");
		uint id = find("boxTreasure(Clone)").GetComponent<InstanceBox>().unicId;
		run("Z", "touch:arrow(Clone),boxTreasure(Clone)");
		Assert.Equal(3, coins);
		CoinBounce cap = Object.FindObjectsOfType<CoinBounce>().Single(c => c.type == TCollectItem.cap);
		// With a box id of 100, the cap's unicId would be 104.
		Assert.Equal(id + 4, cap.unicId);
		run("wait*30", "touch:cap drop(Clone)", "touch:bg.bot", "wait*62");
		Assert.Equal("1", one<HUD>().caps.text);
		Assert.Null(Object.FindObjectsOfType<InstanceBox>().FirstOrDefault(b => b.type == TypeBox.treasure));
		Assert.NotNull(find("box opened(Clone)"));
	}

	[Fact]
	public void aBrokenTreasureBoxDropsItsCapAgainAfterACheckpoint()
	{
		StatusHud.cons = 5;
		play("editor", "Z", "touch:arrow(Clone),boxTreasure(Clone)", "touch:statueSave(Clone)", "DownArrow", "touch:bg.bot", "wait*62");
		Assert.Null(Object.FindObjectsOfType<InstanceBox>().FirstOrDefault(b => b.type == TypeBox.treasure));
		Assert.Single(Object.FindObjectsOfType<CoinBounce>(), c => c.type == TCollectItem.cap);
	}
}
