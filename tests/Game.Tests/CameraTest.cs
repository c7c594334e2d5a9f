/*
 * Plays the editor scene and checks the main camera against the player. The camera stays
 * unparented and matches the player's x, and the background moves with the player's place. The
 * glow camera renders into the texture the default material reads, and the spinner is turned on
 * and off as the player moves to x 12 and back. A shaken camera settles back where it was.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 17: the camera follows the player under its limit, with the background and the views.</summary>
public class CameraTest : EngineTest
{
	[Fact]
	public void theCameraFollowsThePlayerAndSwitchesViewsOnAndOff()
	{
		play("editor", "wait*30");
		Transform camera = Camera.main.transform, player = one<Player>().transform;
		Assert.Null(camera.parent);
		Assert.Equal(player.position.x, camera.position.x);
		Assert.Equal(-7.5f, camera.position.y);
		// With the player at x 1.75, this is ((1.75/32 - 0.5) * 12, (4.5/12 - 0.5) * 8) =
		// (-5.34375, -1, 0).
		Assert.Equal(new Vector3((1.75f / 32 - 0.5f) * 12, (4.5f / 12 - 0.5f) * 8, 0), find("background").transform.localPosition);
		Assert.Equal(Camera.main.GetComponentInChildren<CameraGlow>().GetComponent<Camera>().targetTexture, ShaderSetManager.DefaultAO.GetTexture("_GlowTex"));

		// true includes inactive children, which is needed because the spinner starts inactive.
		GameObject spinner = InstanceManager.singleton.instanceMap.GetComponentInChildren<Spin>(true).gameObject;
		Assert.False(spinner.activeSelf);
		player.position = new Vector3(12, -10.5f, 0);
		run("wait*2");
		Assert.True(spinner.activeSelf);
		player.position = new Vector3(1.75f, -10.5f, 0);
		run("wait*2");
		Assert.False(spinner.activeSelf);
	}

	[Fact]
	public void theShakeSettlesBackOnTheFollowedPlace()
	{
		play("editor", "wait*30");
		Transform camera = Camera.main.transform;
		Vector3 still = camera.position;
		camera.GetComponent<CameraShake>().ShakeCamera(0.2f, 0.1f);
		run("wait");
		Assert.InRange((camera.position - still).magnitude, 0.0001f, 0.2f);
		run("wait*8");
		Assert.Equal(still.x, camera.position.x, 4);
		Assert.Equal(still.y, camera.position.y, 4);
	}
}
