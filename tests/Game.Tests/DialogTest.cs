/*
 * Plays scenes and reads the dialog bubble's text while the player talks to the guide. The action
 * key steps through the lines, a press that comes too soon leaves the line as it is, the last line
 * stays, and the bubble closes a while after the player walks away. A second test checks that the
 * text follows the saved language.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 10: talking to NPCs through the dialog bubble.</summary>
public class DialogTest : EngineTest
{
	/// <summary>
	/// Both properties look the objects up on each read, so each read shows the scene as it is
	/// then.
	/// </summary>
	static GameObject bubble { get { return find("bubble"); } }
	static string shown { get { return find("bubble.text").GetComponent<Text>().text; } }

	[Fact]
	public void theActionKeyStepsThroughTheLinesAndLeavingClosesTheBubble()
	{
		play("editor", "touch:guide");
		Assert.True(bubble.activeSelf);
		Assert.Equal(find("guide").GetComponent<InstanceNPC>().posDialog, bubble.transform.parent);
		Assert.Equal("Welcome, traveller!", shown);

		run("DownArrow", "wait*20");
		Assert.True(BubbleDialog.wasLock);
		Assert.Equal("Welcome, traveller!", shown);
		run("wait*20", "DownArrow");
		Assert.Equal("Coins buy saves\nat the statues.", shown);
		run("wait*40", "DownArrow", "wait*80");
		Assert.Equal("Good luck!", shown);
		Assert.False(find("bubble.arrow").activeSelf);
		run("DownArrow", "wait*80");
		Assert.Equal("Good luck!", shown);

		run("untouch:player.body,guide", "wait*30");
		Assert.True(bubble.activeSelf);
		run("wait*40");
		Assert.False(bubble.activeSelf);
	}

	[Fact]
	public void textsFollowTheLanguage()
	{
		play("menu", "set:language=1", "click:save");
		Host.loadScene("editor");
		run("wait", "touch:guide");
		Assert.Equal("Bem-vindo, viajante!", shown);
	}
}
