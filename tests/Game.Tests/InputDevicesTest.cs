/*
 * Checks that on-screen prompts follow the device last used and the chosen layout. It also checks
 * that picking a virtual pad in the settings makes InControl report that device, and that the pad
 * then drives both the menu and the player. The prompt helper reads the sprite name from an Image
 * or, when there is none, from a SpriteRenderer.
 */
using InControl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 21: prompts follow the device and layout; a chosen virtual pad drives the game.</summary>
public class InputDevicesTest : EngineTest
{
	static string prompt(string name)
	{
		return find(name).GetComponent<Image>()?.sprite.name ?? find(name).GetComponent<SpriteRenderer>().sprite.name;
	}

	[Fact]
	public void promptsFollowTheKeysLastUsedAndTheChosenLayout()
	{
		play("menu", "wait*15");
		// Before any key is pressed, the prompts show the default set.
		Assert.Equal("key", prompt("prompt.submit"));
		// Pressing A switches the prompts and shows the WASD layout instead of the arrows.
		run("A", "wait*15");
		Assert.Equal("coin", prompt("prompt.submit"));
		Assert.True(find("wasd").activeSelf);
		Assert.False(find("arrows").activeSelf);
		// An arrow key switches the prompt back.
		run("LeftArrow", "wait*15");
		Assert.Equal("key", prompt("prompt.world"));
		run("set:layout=2", "wait*15");
		Assert.Equal("bat", prompt("prompt.submit"));
	}

	[Fact]
	public void theMenuReadsItsKeyboardSideFromItsOwnSet()
	{
		play("menu", "A", "wait");
		set(typeof(InputGame), "inputActions", null);
		Assert.Equal(TDeviceStyle.Keyboard2, InputModuleActions.deviceStyle);
	}

	[Fact]
	public void aChosenVirtualPadDrivesTheMenuAndTheGame()
	{
		// controls=2 selects the virtual Xbox 360 pad.
		play("menu", "set:controls=2", "wait*15");
		Assert.Equal("Xbox 360 Virtual", InputManager.ActiveDevice.Name);
		Assert.Equal("slimeStep", prompt("prompt.submit"));
		Assert.True(find("controls.xbox").activeSelf);
		run("JoystickButton0");
		Assert.True(one<InControlInputModule>().SubmitAction.IsPressed);
		// vibrate passes its strength to the active device, and 0 stops it.
		InputGame.vibrate(0.5f);
		Assert.Equal(0.5f, InputManager.ActiveDevice.Vibration);
		InputGame.vibrate(0);
		Assert.Equal(0, InputManager.ActiveDevice.Vibration);

		// controls=3 selects the PlayStation 2 pad, which submits on JoystickButton2 rather than
		// 0.
		run("set:controls=3", "JoystickButton2");
		Assert.Equal("Playstation 2 Virtual", InputManager.ActiveDevice.Name);
		Assert.True(one<InControlInputModule>().SubmitAction.IsPressed);

		// Back on the Xbox pad, the map01 button starts the game. A full stick gives a running
		// speed of 5, the d-pad turns the player, and button 0 jumps at 5.
		run("set:controls=2", "click:map01", "wait", "axis:all.horizontal=1", "wait*20");
		Assert.Equal(5, one<Player>().rigb.velocity.x, 3);
		run("axis:all.horizontal=0", "axis:xbox.dPadHorizontal=-1", "wait*20");
		Assert.Equal(-1, one<Player>().transform.localScale.x);
		run("axis:xbox.dPadHorizontal=0", "JoystickButton0");
		Assert.Equal(5, one<Player>().rigb.velocity.y);
	}
}
