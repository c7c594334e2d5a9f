/*
 * Checks how map lines drive movement. That covers platforms that wait for the player and carry
 * it, moving groups on curves, rails, spinners and butterflies. It also checks timed positions
 * along zigzag and looping lines. Positions are compared after fixed frame counts, or against the
 * line's own overTime and overLength.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 14: lines, moving groups, platforms, spinners, butterflies, transform keys, path tweens.</summary>
public class PathsTest : EngineTest
{
	[Fact]
	public void thingsMoveAlongTheirPaths()
	{
		play("editor");
		Transform platform = find("movePlatform(Clone)").transform, player = one<Player>().transform;
		Vector3 start = platform.position, lift = find("move.lift").transform.localPosition;
		Vector3 mermaid = find("mermaid(Clone)").transform.position;
		run("wait*60");
		// The platform does not move until it is stepped on.
		Assert.Equal(start, platform.position);
		Assert.InRange(find("move.lift").transform.localPosition.y, 0.9f, 1.1f);

		// 149 frames after the step, the platform reaches (8.25, -7.75). The player is parented to
		// it and has been carried 3 units right.
		run("touch:player.jump,movePlatform(Clone)", "wait*149");
		Assert.Equal(new Vector3(8.25f, -7.75f, 0), platform.position);
		Assert.Equal(platform, player.parent);
		Assert.Equal(new Vector2(1.75f + 3, -10.5f), (Vector2)player.position);

		Assert.Equal(0, lift.y, 2);
		InstanceMove rail = find("move.rail").GetComponent<InstanceMove>();
		// A rail sits at its line's position for the level time plus its own start offset.
		Assert.Equal(rail.line.overTime(Time.timeSinceLevelLoad + rail.tStart), rail.transform.localPosition);
		Assert.InRange(Vector3.Distance(mermaid, find("mermaid(Clone)").transform.position), 0.01f, 1.5f);
	}

	[Fact]
	public void aSteppedOnPlatformRunsAgainAfterACheckpoint()
	{
		StatusHud.cons = 5;
		play("editor", "touch:player.jump,movePlatform(Clone)", "untouch:player.jump,movePlatform(Clone)",
			"touch:statueSave(Clone)", "DownArrow", "Alpha1", "wait*30");
		// After the checkpoint reload, the platform is enabled again and no longer where it
		// stopped.
		Assert.True(find("movePlatform(Clone)").GetComponent<InstancePlatform>().enabled);
		Assert.NotEqual(5.25f, find("movePlatform(Clone)").transform.position.x);
	}

	[Fact]
	public void aPlatformPlacedLaterOnItsLineStartsThere()
	{
		play("editor");
		// The second platform in the map starts at 8.25, its place on the line, and moves toward
		// lower x once stepped on.
		InstancePlatform later = InstanceManager.singleton.instanceMap.GetComponentsInChildren<InstancePlatform>(true)[1];
		later.name = "platform.later";
		Assert.Equal(8.25f, later.transform.position.x);
		run("touch:player.jump,platform.later", "wait*30");
		Assert.InRange(later.transform.position.x, 7.5f, 8.24f);
	}

	[Fact]
	public void spinnersAndButterfliesFollowTheirLines()
	{
		play("editor");
		InstanceLine orbit = find("orbit").GetComponent<InstanceLine>();
		Spin spin = InstanceManager.singleton.instanceMap.GetComponentInChildren<Spin>(true);
		Butterfly butterfly = InstanceManager.singleton.instanceMap.GetComponentInChildren<Butterfly>(true);
		Assert.Equal(orbit, spin.line);
		// Positions along a line are offsets from the line's transform.
		Assert.Equal(orbit.transform.position + orbit.overTime(1), spin.transform.position);
		Assert.Equal("flutter", butterfly.line.name);
		Assert.Equal(butterfly.line.transform.position + butterfly.line.overLength(0), butterfly.transform.position);
	}

	[Fact]
	public void lineTimesAreSharedByLengthAfterTheStops()
	{
		play("editor");
		InstanceLine path = find("path").GetComponent<InstanceLine>();
		Assert.True(path.zigzag);
		Assert.Equal(6, path.time);
		// Each path's time marks when it ends. The first path ends at 2 s at (3, 0, 0), and the
		// zigzag brings the line back to the origin at 5 s, within the 6 s total.
		Assert.Equal(new[] { 2f, 5f }, path.paths.Select(p => p.time));
		Assert.Equal(new Vector3(3, 0, 0), path.overTime(2));
		Assert.Equal(new Vector3(0, 0, 0), path.overTime(5));

		InstanceLine orbit = find("orbit").GetComponent<InstanceLine>();
		Assert.True(orbit.loop);
		Assert.Equal(8, orbit.lenght);
		// On a loop of length 8, a length of -5 wraps to 3.
		Assert.Equal(orbit.overLength(3), orbit.overLength(-5));
		Assert.Equal(new Vector3(2, -2, 0), orbit.paths[0].points[2]);

		InstanceLine flutter = find("flutter").GetComponent<InstanceLine>();
		// flutter's paths join end to start, and each pauses 0.5 at its stops.
		Assert.Equal(flutter.paths[0].pEnd, flutter.paths[1].pIni);
		Assert.All(flutter.paths, p => Assert.Equal(0.5f, p.stop));
	}

	[Fact]
	public void movingGroupsReadTheirCurvesFromTheMap()
	{
		play("editor");
		InstanceMove lift = find("move.lift").GetComponent<InstanceMove>();
		// lift runs curve ss from 0 s and sb from 3 s over 6 s in total, rising two units with its
		// z kept.
		Assert.Equal(new[] { TWallCurve.ss, TWallCurve.sb }, lift.vCurves.Select(c => c.tCurve));
		Assert.Equal(6, lift.tTotal);
		Assert.Equal(new[] { 0f, 3f }, lift.vCurves.Select(c => c.tStart));
		Assert.Equal(new Vector3(0, 2, lift.p1.z), lift.p2);
	}
}
