/*
 * Checks the ice spell after the ice orb is picked up: the shield that absorbs a hit, the orbs
 * that circle the player after the change key, and what ends the spell. The spell and its private
 * counters are read from the single Player.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 9: the ice spell's shield and orbs.</summary>
public class IceSpellTest : EngineTest
{
	IceSpell spell { get { return one<Player>().iceOrb; } }
	/// <summary>
	/// nOrb is private, so it is read through get.
	/// </summary>
	int orbs { get { return get<int>(spell, "nOrb"); } }

	[Fact]
	public void theShieldTakesAHitAndStrikesBack()
	{
		play("editor", "touch:iceOrb(Clone)", "wait");
		Assert.True(spell.hasIceShield);
		Assert.True(spell.iceShield.gameObject.activeSelf);
		// Leaves the orb before touching the slime, so the hit comes from the slime.
		run("untouch:player.body,iceOrb(Clone)", "touch:slimeStep(Clone)", "wait");
		// The shield takes the hit, so hp stays 3 and an IceCube appears.
		Assert.Equal(3, one<Player>().status.hp);
		Assert.False(spell.hasIceShield);
		Assert.NotNull(one<IceCube>());
		run("wait*180");
		// 180 frames later, one orb and five bullets remain.
		Assert.Equal(1, orbs);
		Assert.Equal(5, get<int>(spell, "nBullets"));
	}

	[Fact]
	public void theChangeKeySendsTheOrbsCirclingAndTheyBreakOnEnemies()
	{
		play("editor", "touch:iceOrb(Clone)", "C", "wait*40");
		// After 40 frames the orb circle has widened to its maximum, 1.3 units from the player.
		Assert.Equal(IceOrb.distMax, IceOrb.distOrbs);
		Assert.False(spell.iceShield.gameObject.activeSelf);
		Assert.Equal(3, spell.lOrbs.Count(o => o.enabled && o.sprite.activeSelf));
		Assert.Equal(1.3f, (spell.lOrbs[0].transform.position - one<Player>().transform.position).magnitude, 2);

		run("touch:orb.col,slimeStep(Clone)", "wait");
		Assert.Equal(2, orbs);
		Assert.NotNull(one<IceCube>());
		Assert.NotNull(find("orb break(Clone)"));

		// Pressing C again ends the spell and disables every orb.
		run("C", "wait*40");
		Assert.False(spell.hasIceShield);
		Assert.True(spell.lOrbs.All(o => !o.enabled));
	}

	[Fact]
	public void aHitThatGetsThroughEndsTheSpell()
	{
		play("editor", "touch:iceOrb(Clone)", "C", "wait*40", "touch:bat(Clone)", "wait");
		Assert.Equal(2, one<Player>().status.hp);
		Assert.False(one<HUD>().spell.gameObject.activeSelf);
		Assert.True(spell.lOrbs.All(o => !o.enabled));
	}
}
