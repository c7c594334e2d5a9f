/*
 * Checks that the map's parallax background picks its music and that the music is kept over a
 * reload, loops and fades. It also checks that sound effects play.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 18: the map's music plays, is kept across scenes, loops and fades; effects play.</summary>
public class MusicTest : EngineTest
{
	[Fact]
	public void theParallaxPicksTheMapsMusicWhichIsKeptAcrossReloads()
	{
		play("editor", "wait");
		Assert.NotNull(find("cave(Clone)").GetComponent<CameraBG>());
		AudioLoop music = one<MusicManager>().music;
		Assert.Equal("cave(Clone)", music.name);
		// Because it has no parent, the music object outlives the reload.
		Assert.Null(music.transform.parent);
		Assert.True(music.GetComponent<AudioSource>().isPlaying);
		Assert.Contains("music cave", Host.sounds);

		run("Alpha1", "wait*2");
		Assert.True(music);
		// The reloaded map brings a second music object, which stays silent while the first plays
		// on.
		Assert.NotEqual(music, one<MusicManager>().music);
		Assert.False(one<MusicManager>().music.GetComponent<AudioSource>().isPlaying);

		// A 0.5 s fade leaves the volume partway down after 15 frames and the object destroyed
		// after 35.
		MusicManager.fadeOut(0.5f);
		run("wait*15");
		Assert.InRange(music.GetComponent<AudioSource>().volume, 0.01f, 0.79f);
		run("wait*20");
		Assert.False(music);
	}

	[Fact]
	public void theMusicLoopsBetweenItsMarks()
	{
		play("editor", "wait*610");
		AudioSource music = one<MusicManager>().music.GetComponent<AudioSource>();
		// After 610 frames the music has looped, and its playback position is between 2 and 3 s.
		Assert.InRange(music.time, 2f, 3f);
	}

	[Fact]
	public void effectsPlayThroughGameAssetsOrTheirOwnSource()
	{
		play("editor", "touch:coin(Clone)", "Space");
		Assert.Equal(new[] { "coin", "jump" }, Host.sounds.FindAll(s => s == "coin" || s == "jump"));
		run("Z", "touch:arrow(Clone),boxExplosive(Clone)", "wait*31");
		Assert.Contains(Host.sounds, s => s.StartsWith("boom"));
		// The explosion plays through its own AudioSource at a slightly varied pitch.
		Assert.InRange(one<Pow>().GetComponent<AudioSource>().pitch, 0.9f, 1.1f);
	}
}
