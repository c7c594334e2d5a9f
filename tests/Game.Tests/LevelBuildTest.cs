/*
 * Checks that the editor scene builds map1 from its Tiled data through every handler. That covers
 * items, enemies, boxes, NPCs, ladders, lines, tilemaps, colliders and tiles, with the player at
 * its spawn. It also checks that a handler of the wrong type in the prefab table is warned about
 * without stopping the build. Finally, the number keys must load other maps, and a checkpoint must
 * survive only a reload of the same map.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

/// <summary>Job 1: a level built from a Tiled map; job 2: switching maps with the number keys.</summary>
public class LevelBuildTest : EngineTest
{
	[Fact]
	public void theEditorSceneBuildsMap1ThroughEveryHandler()
	{
		play("editor");
		// The map id is the map's name followed by its size in tiles.
		Assert.Equal("map1:64x24", InstanceManager.singleton.mapId);
		Assert.Contains(Object.FindObjectsOfType<InstanceItem>(), i => i.type == TCollectItem.coin && (Vector2)i.transform.position == new Vector2(2.75f, -10.75f));
		Assert.NotNull(find("bat(Clone)").GetComponent<Bat>());
		Assert.Equal(TypeBox.treasure, find("boxTreasure(Clone)").GetComponent<InstanceBox>().type);
		Assert.Equal(NpcBuy.TBuy.life, find("statueLife(Clone)").GetComponent<NpcBuy>().type);
		Assert.NotNull(find("guide").GetComponent<InstanceNPC>());
		Assert.NotNull(find("ladder (5)").GetComponent<InstanceLadder>());
		Assert.Equal(new[] { "flutter", "orbit", "path" }, InstanceManager.singleton.instanceMap.lines.Select(l => l.name).OrderBy(n => n));
		// Two of flutter's paths run forward.
		Assert.Equal(2, find("flutter").GetComponent<InstanceLine>().paths.Count(p => !p.reverse));

		Tilemap ground = find("block.ground").GetComponent<Tilemap>();
		// The ground tilemap sits at y -11. Tile row -1 holds ground at column 0, while column 31
		// is empty.
		Assert.Equal(new Vector3(0, -11, 0), new Vector3(ground.transform.position.x, ground.transform.position.y));
		Assert.NotNull(ground.GetTile(new Vector3Int(0, -1, 0)));
		Assert.Null(ground.GetTile(new Vector3Int(31, -1, 0)));
		// Items come out as spawned objects, and the items layer keeps no tiles.
		Assert.Equal(0, find("items").GetComponent<Tilemap>().GetUsedTilesCount());
		// The ceiling has a smaller z than the decor layer.
		Assert.True(find("block.ceiling").transform.position.z < find("bg.decor").transform.position.z);

		// Rectangles and polygons from the map become colliders, and the polygon keeps its three
		// points.
		Assert.Equal(new Vector2(1, 0.5f), find("box (13)").GetComponent<BoxCollider2D>().size);
		Assert.Equal(new Vector3(29.5f, -9.25f, 0), find("box (13)").transform.position);
		Assert.Equal(3, find("poly (14)").GetComponent<PolygonCollider2D>().points.Length);
		Assert.Contains(Object.FindObjectsOfType<SpriteRenderer>(), r => r.name == "tile" && r.sprite.name == "plant");
		// Objects named ignored, skip or null are not built.
		Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.name == "ignored" || t.name == "skip" || t.name == "null");
		Assert.Equal(new Vector3(1.75f, -10.5f, 0), one<Player>().transform.position);
	}

	[Fact]
	public void aHandlerOfTheWrongTypeIsWarnedAbout()
	{
		// build fills Prefabs.table before its onObjects handlers are swapped.
		Prefabs.build();
		MonoBehaviour[] handlers = Prefabs.table.onObjects;
		try
		{
			// Puts arrow, which does not implement ITmxObject, in front of the real handlers.
			Prefabs.table.onObjects = handlers.Prepend(Prefabs.arrow).ToArray();
			play("editor");
			Assert.Contains(log, l => l.StartsWith("Warning") && l.Contains("arrow") && l.Contains("ITmxObject"));
			// The build still runs after the warning, so the guide gets its InstanceNPC.
			Assert.NotNull(find("guide").GetComponent<InstanceNPC>());
		}
		finally { Prefabs.table.onObjects = handlers; }
	}

	[Fact]
	public void numberKeysSwitchMapsKeepingTheCheckpointOnlyOnTheSameMap()
	{
		// Enough cons to buy the statue.
		StatusHud.cons = 5;
		// Alpha1 reloads the same map, so the player appears at the statue and the statue id is
		// kept.
		play("editor", "touch:coin(Clone)", "touch:statueSave(Clone)", "DownArrow", "untouch:player.body,statueSave(Clone)", "Alpha1", "wait");
		Assert.Equal(new Vector3(1.35f, -10.5f, 0), one<Player>().transform.position);
		Assert.NotEqual(0u, SavePoint.statueId);

		// Alpha2 loads map2 inside the same editor scene. This clears the statue id and puts the
		// player at the map start.
		run("Alpha2", "wait");
		Assert.Equal("map2:40x24", InstanceManager.singleton.mapId);
		Assert.Equal("editor", Application.loadedLevelName);
		Assert.Equal(0u, SavePoint.statueId);
		Assert.Equal(new Vector3(1.75f, -10.5f, 0), one<Player>().transform.position);

		// Alpha0 selects map10.
		run("Alpha0", "wait");
		Assert.Equal("map10:40x24", InstanceManager.singleton.mapId);
	}
}
