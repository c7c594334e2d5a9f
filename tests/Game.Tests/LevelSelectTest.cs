/*
 * Checks the level select doors against the saved level status, resetting progress, loading a
 * level, and the intro's timed move to the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 22: level select and progress; job 23: a scene that moves on after a delay.</summary>
public class LevelSelectTest : EngineTest
{
	[Fact]
	public void theButtonsShowOpenLevelsAndLoadTheOneClicked()
	{
		// With status 1 on the first level, map02 is open but map03 stays locked, and clicking it
		// loads nothing.
		SaveMaster.saveSlot.normalLevels[0].status = 1;
		play("menu", "click:map03");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal("door", find("map02").GetComponent<Image>().sprite.name);
		Assert.Equal("doorLocked", find("map03").GetComponent<Image>().sprite.name);

		// Reset clears every level and writes status 0 into the save0 preference.
		run("click:reset progress", "wait");
		Assert.Equal(0, SaveMaster.countUnlockedLevel());
		Assert.Equal("doorLocked", find("map02").GetComponent<Image>().sprite.name);
		Assert.Contains("{\"status\":0,\"caps\":0}", PlayerPrefs.GetString("save0"));

		SaveMaster.saveSlot.normalLevels[0].status = 2;
		run("click:map02");
		Assert.Equal("map02", Application.loadedLevelName);
		// With status 2, map02 loads and currentLevel is 1.
		Assert.Equal(1, SaveMaster.currentLevel);
	}

	[Fact]
	public void theIntroMovesOnToTheMenuAfterItsDelay()
	{
		// The intro stays loaded for at least 350 frames and moves to the menu by 361.
		play("intro", "wait*350");
		Assert.Equal("intro", Application.loadedLevelName);
		run("wait*11");
		Assert.Equal("menu", Application.loadedLevelName);
	}
}
