/*
 * Checks the rules a Status applies to a hit from a SetHit. A Target component acts as the IStatus
 * owner: it logs each onHit and onDie call and can refuse a hit or mark it fatal. The constructor
 * builds a 3 hp target, whose GetHit forwards to its Status, and a trigger spike that deals 1
 * damage. Each test touches the two through Host.touch, then reads hp and the logged calls.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HitRulesTest : EngineTest
{
	/// <summary>An owner that records what its Status tells it, and may refuse or make fatal.</summary>
	class Target : MonoBehaviour, IStatus
	{
		public bool refuse, fatal;
		public List<string> calls = new List<string>();
		/// <summary>
		/// Sets the hit's fatal flag before answering, so the Status sees it; returning false
		/// refuses the hit.
		/// </summary>
		public bool onAddHit(OutHit hit) { hit.fatal = fatal; return !refuse; }
		public void onHit(OutHit hit) { calls.Add("hit"); }
		public void onDie(OutHit hit) { calls.Add("die"); }
	}

	Status status;
	Target target;
	SetHit spike;

	public HitRulesTest()
	{
		var go = new GameObject("target");
		go.AddComponent<BoxCollider2D>();
		status = go.AddComponent<Status>();
		status.maxHp = status.hp = 3;
		target = go.AddComponent<Target>();
		// Without this callback the GetHit has nowhere to send the touch, and hp would not change.
		go.AddComponent<GetHit>().callback = status;
		var s = new GameObject("spike");
		s.AddComponent<BoxCollider2D>().isTrigger = true;
		spike = s.AddComponent<SetHit>();
		spike._damage = 1;
	}

	[Fact]
	public void aHitThroughGetHitTakesItsDamage()
	{
		Host.touch(spike.gameObject, target.gameObject);
		Assert.Equal(2, status.hp);
		Assert.Equal(new[] { "hit" }, target.calls);
	}

	[Fact]
	public void theOwnerCanRefuseAHit()
	{
		target.refuse = true;
		Host.touch(spike.gameObject, target.gameObject);
		Assert.Equal(3, status.hp);
		Assert.Empty(target.calls);
	}

	[Fact]
	public void aFatalHitOrZeroHpCallsOnDieOnce()
	{
		target.fatal = true;
		Host.touch(spike.gameObject, target.gameObject);
		Assert.Equal(0, status.hp);
		// A fatal hit drops hp straight from 3 to 0 and reports only onDie, never onHit.
		Assert.Equal(new[] { "die" }, target.calls);

		// Once the target is dead, a further direct hit is rejected and onDie is not called a
		// second time.
		Assert.False(spike.directAddHit(status));
		Assert.Equal(new[] { "die" }, target.calls);
	}
}
