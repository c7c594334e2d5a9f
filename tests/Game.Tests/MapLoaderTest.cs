/*
 * Loads a small Tiled file through TMX_MapLoader and checks what the TMX classes read from it.
 * That covers layer ids and offsets, elements named null being dropped, and object positions, flip
 * flags, gids and polygons. It also checks that numbers parse the same under a comma-decimal
 * culture. Each test loads the file afresh on a new GameObject.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapLoaderTest : EngineTest
{
	TMX.Map load()
	{
		return new GameObject("loader").AddComponent<TMX_MapLoader>().loadMap("Data/loader.tmx");
	}

	[Fact]
	public void layersReadCsvIdsAndOffsetsInWorldUnits()
	{
		TMX.Map map = load();
		TMX.Layer ground = map.layers.Single();
		Assert.Equal("loader", map.mapName);
		// ids are stored row by row. With three columns, getId(2, 1) reads index 5 and gives 4,
		// while x 3 lies outside the row and gives 0.
		Assert.Equal(new uint[] { 1, 0, 2, 3, 0, 4 }, ground.data.ids);
		Assert.Equal(4u, ground.getId(2, 1));
		Assert.Equal(0u, ground.getId(3, 0));
		Assert.Equal(1f, ground.offsetx);
		// Offsets come out in world units.
		Assert.Equal(-2f, ground.offsety);
	}

	[Fact]
	public void elementsNamedNullAreSkippedWithTheirChildren()
	{
		TMX.Map map = load();
		Assert.Equal(new[] { "outer" }, map.groups.Select(g => g.name));
		Assert.Equal(new[] { "ground" }, map.layers.Select(l => l.name));
		Assert.Equal(new[] { "things", "inner" }, map.objectGroups.Select(o => o.name));
		Assert.Equal(0.5f, map.groups[0].offsetx);
	}

	[Fact]
	public void objectsGetWorldPlacesFlipsAndPolygonPoints()
	{
		TMX.Object[] objects = load().objectGroups[0].objects;
		Assert.Equal(new Vector3(1, -2, 0), objects[0].pos);
		Assert.Equal(0.5f, objects[0].width);
		Assert.Equal(1f, objects[0].height);

		// The flip flags are taken out of the gid, leaving 3 and 2.
		Assert.True(objects[1].flipX);
		Assert.False(objects[1].flipY);
		Assert.Equal(3u, objects[1].gid);
		Assert.False(objects[2].flipX);
		Assert.True(objects[2].flipY);
		Assert.Equal(2u, objects[2].gid);

		TMX.Polygon poly = objects[3].getPolygon();
		Assert.Equal("polygon", poly.type);
		// The raw points string is cleared once it has been parsed into values.
		Assert.Null(poly.points);
		Assert.Equal(new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 0.5f) }, poly.values);
	}

	[Fact]
	public void fractionsReadAlikeWhereTheMachineWritesACommaDecimal()
	{
		// Switches the current culture to German, which writes decimals with a comma, before
		// loading.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		TMX.Object fraction = load().objectGroups[0].objects[4];
		Assert.True(fraction.tryFloat("time", out float time));
		Assert.Equal(1.5f, time);
		// Polygon points are also read with a dot as the decimal separator.
		Assert.Equal(new Vector2(0.265625f, 0.265625f), fraction.getPolygon().values[1]);
	}
}
