/*
 * Checks that a hidden area opens only for the player. Its tilemap fades out, what it hid appears,
 * an achievement is logged, and it stays open after the map reloads.
 */
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

/// <summary>Job 13: secret areas open when entered and stay open past a reload.</summary>
public class SecretAreaTest : EngineTest
{
	[Fact]
	public void enteringFadesTheAreaOutAndShowsWhatItHid()
	{
		play("editor");
		GameObject area = find("hide.area"), secret = find("secret.items");
		// The first object the area controls starts inactive.
		GameObject slime = one<InstanceHide>().vActive[0];
		Assert.False(secret.activeInHierarchy);
		Assert.False(slime.activeSelf);

		Transform chest = find("chest").transform;
		// 14 frames in, the fade is partway: the chest is moving, the tilemap is partly
		// transparent and the slime is active.
		run("touch:hide.area", "wait*14");
		Assert.InRange(chest.localPosition.y, 0.01f, 0.49f);
		Assert.InRange(area.GetComponent<Tilemap>().color.a, 0.05f, 0.95f);
		Assert.True(slime.activeSelf);
		run("wait*16");
		// By 30 frames the area is gone and the secret items are shown.
		Assert.False(area.activeSelf);
		Assert.True(secret.activeInHierarchy);
		Assert.Contains("Achievement: oneSecret", log);

		run("Alpha1", "wait");
		Assert.False(find("hide.chest").GetComponent<InstanceHide>().tilemapHide.gameObject.activeSelf);
		Assert.True(find("secret.items").activeInHierarchy);
	}

	[Fact]
	public void onlyThePlayerOpensAnArea()
	{
		// A bat entering the area does not open it.
		play("editor", "touch:bat(Clone),hide.area", "wait*40");
		Assert.True(find("hide.area").activeSelf);
		Assert.DoesNotContain("Achievement: oneSecret", log);
	}
}
