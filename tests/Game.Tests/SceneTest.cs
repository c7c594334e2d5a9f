/*
 * Checks that every level scene builds its map with the player at the spawn and at most one
 * script. It also checks the menu's default settings and level doors. Loading a scene missing from
 * the build must be logged and must leave the current scene loaded.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTest : EngineTest
{
	[Theory]
	[InlineData("editor", "map1:64x24", null)]
	[InlineData("map01", "map1:64x24", null)]
	[InlineData("map02", "map2:40x24", typeof(ScriptMapA))]
	[InlineData("map03", "map3:60x24", typeof(ScriptMapB))]
	[InlineData("map04", "map4:40x24", typeof(ScriptMapC))]
	[InlineData("map05", "map5:40x24", typeof(ScriptMapD))]
	[InlineData("map06", "map6:50x24", typeof(ScriptMapE))]
	public void levelScenesBuildTheirMapWithThePlayerAtItsSpawn(string scene, string mapId, System.Type script)
	{
		play(scene, "wait");
		Assert.Equal(mapId, InstanceManager.singleton.mapId);
		Assert.Equal(new Vector3(1.75f, -10.5f, 0), one<Player>().transform.position);
		// SingleOrDefault gives null for a scene without a script and throws if there are several.
		Assert.Equal(script, one<SceneScriptManager>().lScripts.SingleOrDefault()?.GetType());
	}

	[Fact]
	public void theMenuShowsTheSettingsPanelAndTheLevelButtons()
	{
		play("menu");
		Assert.Equal("English", find("language").GetComponent<Dropdown>().captionText.text);
		Assert.Equal(8, find("music").GetComponent<Slider>().value);
		Assert.True(find("fullscreen").GetComponent<Toggle>().isOn);
		Assert.Equal("Reset to defaults", find("reset.label").GetComponent<Text>().text);
		Assert.Equal("door", find("map01").GetComponent<Image>().sprite.name);
		Assert.Equal("doorLocked", find("map02").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void aSceneThatIsNotBuiltIsReported()
	{
		play("editor", "wait");
		UnityEngine.SceneManagement.SceneManager.LoadScene("map07");
		// The host steps once so the failed load is processed before the log is read.
		Host.step();
		Assert.Contains(log, l => l.Contains("'map07' couldn't be loaded"));
		Assert.Equal("editor", Application.loadedLevelName);
	}
}
