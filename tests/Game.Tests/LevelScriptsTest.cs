/*
 * Plays the scripted map scenes map02 to map06 and checks the events each script starts. Most
 * checks look at whether an InstanceMove is enabled, which holds while its group is moving.
 * Dialogs wait for DownArrow and moves are timed in frames. Two tests die at a bought statue to
 * check that a script restores its state after the reload. Where a test pays for something,
 * StatusHud.cons is set first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 16: the level scripts A to E play their map events, also right after a reload.</summary>
public class LevelScriptsTest : EngineTest
{
	static InstanceMove move(string name) { return find(name).GetComponent<InstanceMove>(); }

	[Fact]
	public void scriptAOpensTheDoorWhenSkull1IsPaid()
	{
		StatusHud.cons = 12;
		// Touching skull1 takes all 12 cons and thanks the player.
		play("map02", "touch:skull1");
		Assert.Equal(0, StatusHud.cons);
		Assert.Equal("Thank you.", find("bubble.text").GetComponent<UnityEngine.UI.Text>().text);
		Assert.False(move("move.door").enabled);
		// The door only starts once the dialog is confirmed with DownArrow, and a tremor sound
		// plays.
		run("DownArrow");
		Assert.True(move("move.door").enabled);
		Assert.Contains("tremor", Host.sounds);
		run("wait*70");
		// 70 frames later the door has stopped.
		Assert.False(move("move.door").enabled);

		run("touch:exitDoor");
		Assert.True(move("move.door").enabled);
		run("wait*300");
		// After 300 frames the opening move has finished.
		Assert.False(move("move.init").enabled);
	}

	[Fact]
	public void scriptBOpensDoorsAndRaisesThePlatformAfterTheChallenge()
	{
		play("map03", "touch:door1");
		Assert.False(find("door1").activeSelf);
		Assert.True(move("move.door1").enabled);
		// The NpcBuy in this map costs nothing.
		Assert.Equal(0, one<NpcBuy>().cost);

		run("touch:npcPower", "DownArrow", "wait*80");
		Assert.True(move("move.down").enabled);

		// roll3 asks for the challenge, and confirming opens door4.
		run("touch:roll3");
		Assert.Equal("Now clear the challenge.", find("bubble.text").GetComponent<UnityEngine.UI.Text>().text);
		run("DownArrow", "wait");
		Assert.True(move("move.door4").enabled);
		// Kills every slime directly, which completes the challenge.
		foreach (SlimeStep s in Object.FindObjectsOfType<SlimeStep>()) s.onDie(null);
		// Untouching and waiting 70 frames lets roll3 start a new dialog on the next touch.
		run("untouch:player.body,roll3", "wait*70", "touch:roll3");
		Assert.Equal("Well done! Rise up.", find("bubble.text").GetComponent<UnityEngine.UI.Text>().text);
		run("untouch:player.body,roll3", "wait*70", "touch:statueSave(Clone)", "DownArrow");
		Assert.True(move("move.up").enabled);

		// After dying and reloading at the statue, the platform is raised again.
		run("touch:bg.bot", "wait*62", "wait");
		Assert.True(move("move.up").enabled);
	}

	[Fact]
	public void scriptCClosesADoorAgainAfterAReload()
	{
		StatusHud.cons = 10;
		play("map04");
		// The life statue costs 8 in this map.
		Assert.Equal(8, find("statueLife(Clone)").GetComponent<NpcBuy>().cost);
		run("touch:closeDoor2");
		Assert.False(find("closeDoor1").activeSelf);
		Assert.True(move("move.door2").enabled);
		run("wait*70");
		Assert.False(move("move.door2").enabled);
		Vector3 closed = move("move.door2").transform.localPosition;
		// Adds event 90 to SavePoint before saving at the statue.
		SavePoint.addEvent(90);

		run("touch:statueSave(Clone)", "DownArrow", "touch:bg.bot", "wait*62", "wait*70");
		// After the reload, door2 is back at its closed height and closeDoor2 is inactive.
		Assert.Equal(closed.y, move("move.door2").transform.localPosition.y, 2);
		Assert.False(find("closeDoor2").activeSelf);
	}

	[Fact]
	public void scriptDShakesTheCaveInWaves()
	{
		// Within 15 frames the tremor trigger is used up, three tremor sounds have played and six
		// line particle systems are running.
		play("map05", "touch:tremor", "wait*15");
		Assert.False(find("tremor").activeSelf);
		Assert.Equal(3, Host.sounds.Count(s => s == "tremor"));
		Assert.Equal(6, Object.FindObjectsOfType<LineParticles>().Count(p => p.GetComponent<ParticleSystem>().isPlaying));
	}

	[Fact]
	public void scriptEDropsTheBlocksAndRaisesTheLava()
	{
		play("map06", "touch:tremor", "wait");
		Rigidbody2D first = find("blockFall.01").GetComponent<Rigidbody2D>();
		Assert.Equal(RigidbodyType2D.Dynamic, first.bodyType);
		Assert.Equal(0.1f, first.gravityScale);
		// 10 * 2 * 0.25 gives a mass of 5.
		Assert.Equal(10 * 2 * 0.25f, first.mass);
		// The next block is still static, so the blocks fall one after another.
		Assert.Equal(RigidbodyType2D.Static, find("blockFall.02").GetComponent<Rigidbody2D>().bodyType);
		run("wait*420");
		Assert.True(move("move.down").enabled);
		// 720 frames later the lava is dynamic and moving, and its shader's top bound grows over
		// the next 60 frames.
		run("wait*720");
		Assert.Equal(RigidbodyType2D.Dynamic, find("float.lava").GetComponent<Rigidbody2D>().bodyType);
		Assert.True(move("move.lava").enabled);
		float top = ShaderSetManager.Lava.GetVector("_WaterBounds1").y;
		run("wait*60");
		Assert.True(ShaderSetManager.Lava.GetVector("_WaterBounds1").y > top);
	}

	[Fact]
	public void scriptESkipsToItsEndAfterAReload()
	{
		StatusHud.cons = 5;
		play("map06", "touch:tremor", "untouch:player.body,tremor");
		// Adds event 90 before saving, as in the scriptC test.
		SavePoint.addEvent(90);
		run("touch:statueSave(Clone)", "DownArrow", "touch:bg.bot", "wait*62", "wait");
		// After the reload the block and the trigger are gone, and the lava is already moving.
		Assert.False(find("blockFall.03").activeSelf);
		Assert.False(find("tremor").activeSelf);
		Assert.True(move("move.lava").enabled);
		Assert.Equal(RigidbodyType2D.Dynamic, find("float.lava").GetComponent<Rigidbody2D>().bodyType);
	}
}
