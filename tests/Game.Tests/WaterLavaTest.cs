/*
 * Runs the editor scene and checks the values that water and lava objects write into the shared
 * ShaderSetManager materials: rectangle bounds, the active lava overflow, and a texture offset
 * that advances over time. It also checks that a float's mass comes from its attached blocks, that
 * it rises when pushed below the surface, and that an impact plays its sound and shakes the camera
 * only when it hits a box near the player.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 15: water and lava rectangles, floats, impacts and the lava's scrolling.</summary>
public class WaterLavaTest : EngineTest
{
	[Fact]
	public void waterAndLavaReachTheMaterials()
	{
		play("editor", "wait");
		// The only water rectangle fills the first bounds slot, and the unused second slot stays
		// zero.
		Assert.Equal(new Vector4(5.5f, -10, 7.5f, -11), ShaderSetManager.WaterAO.GetVector("_WaterBounds1"));
		Assert.Equal(Vector4.zero, ShaderSetManager.WaterAO.GetVector("_WaterBounds2"));

		InstanceLava lava = find("lava.pit").GetComponent<InstanceLava>();
		Assert.Equal(lava, ShaderSetManager.lavaOverflow);
		Assert.True(lava.lockX && lava.enabled);
		// Lava bounds reach ±9999 sideways and downward, and the inner lava material extends each
		// edge by a further 0.5.
		Assert.Equal(new Vector4(-9999, -11, 9999, -9999), ShaderSetManager.Lava.GetVector("_WaterBounds1"));
		Assert.Equal(new Vector4(-9999.5f, -11, 9999.5f, -9999.5f), ShaderSetManager.LavaIn.GetVector("_WaterBounds1"));
		// The surface sprite is 32 + 30 units wide and half a unit high.
		Assert.Equal(new Vector2(32 + 30, 0.5f), find("surface").GetComponent<SpriteRenderer>().size);

		// Because lockX is set, the lava returns to x 15.5 on the next frame after being nudged
		// right.
		lava.transform.position += Vector3.right;
		run("wait");
		Assert.Equal(15.5f, lava.transform.position.x);

		Vector2 offset = ShaderSetManager.Lava.GetTextureOffset("_MainTex");
		run("wait*30");
		// Over 30 frames the lava texture scrolls, so its x offset only grows.
		Assert.True(ShaderSetManager.Lava.GetTextureOffset("_MainTex").x > offset.x);
	}

	[Fact]
	public void aFloatWeighsItsBlocksAndFloatsAtTheLavaSurface()
	{
		play("editor");
		GameObject raft = find("float.raft");
		Rigidbody2D body = raft.GetComponent<Rigidbody2D>();
		Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);
		// Mass is the raft's 2 plus 0.25 for each of its 3 blocks; the blocks get no bodies of
		// their own.
		Assert.Equal(2 + 3 * 0.25f, body.mass);
		Transform[] points = raft.GetComponent<FloatWater>().vPoints;
		Assert.Equal(new Vector3(16, -11.5f, 0), points[0].position);
		Assert.Equal(new Vector3(17.5f, -11.5f, 0), points[1].position);
		Assert.Null(find("block.raft").GetComponent<Rigidbody2D>());

		// Pushing the float points one unit lower gives an upward velocity while gravity stays
		// off.
		points[0].parent.position += Vector3.down;
		run("wait");
		Assert.True(body.velocity.y > 0);
		Assert.Equal(0, body.gravityScale);
	}

	[Fact]
	public void anImpactPlaysItsSoundAndShakesTheCameraByDistance()
	{
		play("editor", "wait*60");
		Transform camera = Camera.main.transform;
		Vector3 still = camera.position;
		// A hit on the lift block makes no sound; only the box hit below does.
		run("touch:impact(Clone),block.lift", "wait");
		Assert.DoesNotContain("impact", Host.sounds);
		run("touch:impact(Clone),box(Clone)", "wait");
		Assert.Contains("impact", Host.sounds);
		Assert.NotEqual(still, camera.position);
		// The shake is small, between 0.001 and 0.1, and is gone one frame later.
		Assert.InRange((camera.position - still).magnitude, 0.001f, 0.1f);
		run("wait");
		Assert.Equal(still.x, camera.position.x, 3);

		// With the player moved away, the same hit plays no sound.
		one<Player>().transform.position = new Vector3(20, -10.5f, 0);
		Host.sounds.Clear();
		run("wait*60", "untouch:impact(Clone),box(Clone)", "touch:impact(Clone),box(Clone)", "wait");
		Assert.DoesNotContain("impact", Host.sounds);
	}
}
