/*
 * Runs the editor scene with a fixed coin count and drives the player into statues with touch
 * steps, reading the offer from the speech bubble. Pressing DownArrow buys the offer: a save
 * statue takes its price and records its own id as the checkpoint, while a life statue takes its
 * price, hides itself and drops a heart that counts as one paid life.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 11: statues sell a checkpoint or one extra life.</summary>
public class StatuesTest : EngineTest
{
	/// <summary>
	/// Text of the speech bubble currently shown by a touched statue.
	/// </summary>
	static string shown { get { return find("bubble.text").GetComponent<Text>().text; } }

	[Fact]
	public void aSaveStatueTakesItsPriceAndRecordsTheCheckpoint()
	{
		StatusHud.cons = 4;
		play("editor", "touch:statueSave(Clone)");
		Assert.Equal("Game saved", shown);
		// Touching the coin raises the count from 4 to 5, exactly the 5x price, so the purchase
		// below leaves 0.
		run("untouch:player.body,statueSave(Clone)", "wait*70", "touch:coin(Clone)", "touch:statueSave(Clone)");
		Assert.Equal("Save: <color=#FF0>5x</color>    ", shown);
		run("DownArrow");
		Assert.Equal(0, StatusHud.cons);
		Assert.Equal(find("statueSave(Clone)").GetComponent<NpcBuy>().unicId, SavePoint.statueId);
		Assert.True(SavePoint.wasSaved);
		Assert.Equal("Game saved", shown);
		Assert.Contains("save", Host.sounds);
		Assert.True(find("full").activeSelf);
	}

	[Fact]
	public void aLifeStatueSellsOneHeartForGood()
	{
		StatusHud.cons = 4;
		play("editor", "touch:statueLife(Clone)");
		Assert.Equal("Life: <color=#FF0>3x</color>    ", shown);
		// The price of 3 is taken from the 4 coins, leaving 1.
		run("DownArrow", "wait");
		Assert.Equal(1, StatusHud.cons);
		Assert.False(find("statueLife(Clone)").activeSelf);
		Assert.True(find("heart drop(Clone)").activeSelf);
		Assert.Equal(1, StatsCurrent.numPayLifes);

		// The statue stays inactive after these steps, so the life cannot be bought a second time.
		run("Alpha1", "wait*2");
		Assert.False(find("statueLife(Clone)").activeSelf);
		one<Player>().status.setHp(2);
		run("wait*30", "touch:heart drop(Clone)", "Alpha1", "wait*2");
		// Picking up the dropped heart at 2 HP costs nothing; the coin count stays at 1.
		Assert.Equal(1, StatusHud.cons);
		Assert.Null(Object.FindObjectOfType<CoinBounce>());
	}
}
