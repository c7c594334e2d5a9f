/*
 * Runs editor context-menu commands by name and checks their effects. It covers sorted tilesets, a
 * captured object-type file, low materials and torch lights, a view rectangle in its orbit's
 * space, an offset copied from a sprite, and camera and follower placed by the player. A second
 * test runs the menu's generator and checks its 25 level buttons and the settings' styling.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 24: the editor's context menu commands, and the menu's style table.</summary>
public class EditorCommandsTest : EngineTest
{
	[Fact]
	public void levelCommandsDoWhatTheySay()
	{
		play("editor", "command:tilesets,Sort by source name", "command:objecttypes,Capture", "command:effects,Low");
		one<Player>().transform.position = new Vector3(12, -10.5f, 0);
		run("wait*2", "command:spin(Clone),calcRect", "command:fly.sprite,set Offset");
		Assert.Equal(new[] { "decor.png", "objects.png", "terrain.png" }, Prefabs.tilesets.tilesets.Select(t => t.source));
		Assert.Contains(log, l => l.EndsWith("objecttypes.xml"));
		Assert.All(Object.FindObjectsOfType<Renderer>().Where(r => r.sharedMaterial != null), r => Assert.Contains(r.sharedMaterial.name, new[] { "low", "default" }));
		Assert.Equal(2, Object.FindObjectsOfType<InstanceTorch>().Count(t => t.vActive[0].GetComponentInChildren<Light>(true) != null));

		RectView view = find("spin(Clone)").GetComponent<RectView>();
		InstanceLine orbit = find("orbit").GetComponent<InstanceLine>();
		Assert.Equal(orbit.transform, view.localTransform);
		// The rect spans x from -0.25 to 2.25 and y from -2.25 to 0.25.
		Assert.Equal(new Rect(-0.25f, -2.25f, 2.5f, 2.5f), view.rect);
		Assert.Equal(find("fly.sprite").transform.localPosition, find("fly.sprite").GetComponent<Senoid>().offset);

		Camera.main.transform.position = Vector3.zero;
		find("player.fly").transform.position = Vector3.zero;
		run("command:camera,Follow", "command:player.fly,Follow");
		// With the player at (12, -10.5), Follow puts the camera 1 above it at z -10, and the fly
		// 0.5 to its left and 0.8 above it.
		Assert.Equal(new Vector3(12, -9.5f, -10), Camera.main.transform.position);
		Assert.Equal(new Vector3(11.5f, -9.7f, 0), find("player.fly").transform.position);
	}

	[Fact]
	public void theMenuGeneratesLevelButtonsAndIsStyled()
	{
		play("menu", "command:generator,Gerar");
		ButtonLevel[] made = find("generator").GetComponentsInChildren<ButtonLevel>();
		Assert.Equal(25, made.Length);
		// The last button has id 25 and is named map26, one ahead of its id.
		Assert.Equal("map26", made[24].name);
		Assert.Equal(25, made[24].id);
		Assert.Equal("door", made[0].image.sprite.name);

		Assert.All(find("settings").GetComponentsInChildren<Selectable>(true), s => Assert.Equal(Color.yellow, s.colors.highlightedColor));
		Assert.Equal(18, find("language.caption").GetComponent<Text>().fontSize);
		Assert.Equal(20, find("language.label").GetComponent<Text>().fontSize);
	}
}
